using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TEST : MonoBehaviour
{
    int player;
    Queue<int> Order = new Queue<int>();

    // Start is called before the first frame update
    void Start()
    {
        // The queue starts as 0, 1, 2, 3.
        for(int i=0;i<4;i++)
        {
            Order.Enqueue(i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A left click on an empty queue takes nothing; the value taken stays in player for
            // the right click.
            if (Order.Count > 0)
            {
                player = Order.Peek();
                Order.Dequeue();
            }
            foreach (int entry in Order)
            {
                Debug.Log("Order Queue: " + entry);
            }
        }
        if (Input.GetMouseButtonDown(1))
        {
            // Each right click enqueues player again, so repeats add duplicates.
            Order.Enqueue(player);
            foreach (int entry in Order)
            {
                Debug.Log("Order Queue: " + entry);
            }
        }
        if (Input.GetMouseButtonDown(2))
        {
            foreach (int entry in Order)
            {
                Debug.Log("Order Queue: " + entry);
            }
        }
        if(Input.GetKeyDown("space") && Order.Count > 0)
        {
            Debug.Log("Order Peek: " + Order.Peek());
        }
    }
}
