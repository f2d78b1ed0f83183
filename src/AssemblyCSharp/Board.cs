/*
 * Tracks the holes of a board made of six ten-hole groups (A to F) around a 61-hole middle, and
 * works out where a ball can step or hop. The constructor fills three 17-by-13 grids that lay out
 * the same holes in three orientations, so that moving along a row of B, R or L follows one of the
 * board's three line directions. It also resets the static Map, which stores each hole's cell in
 * all three grids, and the static Holes, which stores each hole's occupancy. GetPossibleAdjacents
 * and GetPossibleHops find a ball's cells through Map, scan the grid rows and check occupancy in
 * Holes. MoveBall then writes the chosen move back into Holes, so a Board must be constructed
 * before any of these calls.
 */
using UnityEngine;
using System.Collections;

namespace AssemblyCSharp
{
	/// <summary>
	/// Holds the three hole grids as instance fields and the occupancy and coordinate tables as
	/// static ones. Every instance therefore reads and writes the same Holes and Map.
	/// </summary>
	public class Board : MonoBehaviour
	{
	
		/// <summary>
		/// Indexed [row, column], with rows 0..16 and columns 0..12. The move methods walk along a
		/// row, which is why their column bounds are 0 and 12. The value "---" marks a cell that is
		/// not a hole.
		/// </summary>
		public string[,] B;  //board
		/// <summary>
		/// The same holes as B in a second orientation. Walking a row here moves along a different
		/// line direction than a row of B.
		/// </summary>
		public string[,] R;  //right
		/// <summary>
		/// A third orientation of the same holes. With B and R it gives each hole up to two
		/// neighbours in each of three directions.
		/// </summary>
		public string[,] L;  //left


		/// <summary>
		/// Keyed by trimmed hole name. "*" means empty, and any other value means occupied;
		/// MoveBall carries that value from hole to hole. Because the field is static, constructing
		/// a new Board resets the state shared by all instances.
		/// </summary>
		public static Hashtable Holes = new Hashtable (); //tracking if hole is occupied or not
		/// <summary>
		/// Keyed by trimmed hole name, each value is a Point. A name missing from Map makes the
		/// cast yield null, and the move methods then throw when they read its fields.
		/// </summary>
		public static Hashtable Map = new Hashtable (); //map of all holes, each hole has key and its coordinates in the board, right and left grids (nav map)
		/// <summary>
		/// Cleared and refilled by each GetPossibleAdjacents call, so it holds only the result of
		/// the latest call. It keeps the same entries as that call's return value.
		/// </summary>
		public System.Collections.Generic.List<string> AdjecentMoves = new System.Collections.Generic.List<string>();
		
		/// <summary>
		/// Name lists for the six ten-hole groups and the 61 middle holes. The names match the keys
		/// of Holes and Map.
		/// </summary>
		public string[] PlayerABalls, PlayerBBalls, PlayerCBalls, PlayerDBalls, PlayerEBalls, PlayerFBalls, MiddleBalls;

		/// <summary>
		/// One hole's position in each grid: x,y in B, rx,ry in R and lx,ly in L. In each pair the
		/// first value is the row and the second is the column.
		/// </summary>
		public class Point{

			public int x, y, rx, ry, lx, ly;
			
			public Point(int x, int y,int rx, int ry,int lx, int ly){
				this.x = x;
				this.y = y;
				this.rx = rx;
				this.ry = ry;
				this.lx = lx;
				this.ly = ly;
	
			}

		}

		/// <summary>
		/// Builds the name arrays and grids, then rebuilds the static tables so that all 121 holes
		/// are known and empty.
		/// </summary>
		public Board(){

			PlayerABalls = new string[]{"A1","A2","A3","A4","A5","A6","A7","A8","A9","A10"};
			PlayerBBalls = new string[]{"B1","B2","B3","B4","B5","B6","B7","B8","B9","B10"};
			PlayerCBalls = new string[]{"C1","C2","C3","C4","C5","C6","C7","C8","C9","C10"};
			PlayerDBalls = new string[]{"D1","D2","D3","D4","D5","D6","D7","D8","D9","D10"};
			PlayerEBalls = new string[]{"E1","E2","E3","E4","E5","E6","E7","E8","E9","E10"};
			PlayerFBalls = new string[]{"F1","F2","F3","F4","F5","F6","F7","F8","F9","F10"};
			MiddleBalls = new string[]{"M1","M2","M3","M4","M5","M6","M7","M8","M9","M10","M11","M12","M13","M14","M15","M16","M17","M18","M19","M20","M21","M22","M23","M24","M25","M26","M27","M28","M29","M30","M31","M32","M33","M34","M35","M36","M37","M38","M39","M40","M41","M42","M43","M44","M45","M46","M47","M48","M49","M50","M51","M52","M53","M54","M55","M56","M57","M58","M59","M60","M61"};

			// Three cells hold "C1 ", "F1 " and "B1 " with a trailing space. This is why every
			// Holes lookup of a grid value calls TrimEnd, while the returned move lists may still
			// contain the spaced form.
			B = new string[,] {
				{"---","---","---","---","---","---","A1","---","---","---","---","---","---"},
				{"---","---","---","---","---","A2","A3","---","---","---","---","---","---"},
				{"---","---","---","---","---","A4","A5","A6","---","---","---","---","---"},
				{"---","---","---","---","A7","A8","A9","A10","---","---","---","---","---"},
				{"E1","E3","E6","E10","M1","M2","M3","M4","M5","C7","C4","C2","C1 "},
				{"E2","E5","E9","M6","M7","M8","M9","M10","M11","C8","C5","C3","---"},
				{"---","E4","E8","M12","M13","M14","M15","M16","M17","M18","C9","C6","---"},
				{"---","E7","M19","M20","M21","M22","M23","M24","M25","M26","C10","---","---"},
				{"---","---","M27","M28","M29","M30","M31","M32","M33","M34","M35","---","---"},
				{"---","D7","M36","M37","M38","M39","M40","M41","M42","M43","F10","---","---"},
				{"---","D4","D8","M44","M45","M46","M47","M48","M49","M50","F9","F6","---"},
				{"D2","D5","D9","M51","M52","M53","M54","M55","M56","F8","F5","F3","---"},
				{"D1","D3","D6","D10","M57","M58","M59","M60","M61","F7","F4","F2","F1 "},
				{"---","---","---","---","B7","B8","B9","B10","---","---","---","---","---"},
				{"---","---","---","---","---","B4","B5","B6","---","---","---","---","---"},
				{"---","---","---","---","---","B2","B3","---","---","---","---","---","---"},
				{"---","---","---","---","---","---","B1","---","---","---","---","---","---"}
			};

			// For example, A1 sits at B[0,6] and at R[4,12], which matches its Map entry Point(0,
			// 6, 4, 12, 4, 0).
			R = new string[,] {
				{"---","---","---","---","---","---","E1","---","---","---","---","---","---"},
				{"---","---","---","---","---","E2","E3","---","---","---","---","---","---"},
				{"---","---","---","---","---","E4","E5","E6","---","---","---","---","---"},
				{"---","---","---","---","E7","E8","E9","E10","---","---","---","---","---"},
				{"D1","D2","D4","D7","M27","M19","M12","M6","M1","A7","A4","A2","A1 "},
				{"D3","D5","D8","M36","M28","M20","M13","M7","M2","A8","A5","A3","---"},
				{"---","D6","D9","M44","M37","M29","M21","M14","M8","M3","A9","A6","---"},
				{"---","D10","M51","M45","M38","M30","M22","M15","M9","M4","A10","---","---"},
				{"---","---","M57","M52","M46","M39","M31","M23","M16","M10","M5","---","---"},
				{"---","B7","M58","M53","M47","M40","M32","M24","M17","M11","C7","---","---"},
				{"---","B4","B8","M59","M54","M48","M41","M33","M25","M18","C8","C4","---"},
				{"B2","B5","B9","M60","M55","M49","M42","M34","M26","C9","C5","C2","---"},
				{"B1","B3","B6","B10","M61","M56","M50","M43","M35","C10","C6","C3","C1"},
				{"---","---","---","---","F7","F8","F9","F10","---","---","---","---","---"},
				{"---","---","---","---","---","F4","F5","F6","---","---","---","---","---"},
				{"---","---","---","---","---","F2","F3","---","---","---","---","---","---"},
				{"---","---","---","---","---","---","F1","---","---","---","---","---","---"}
			};
	
			// A1 sits here at L[4,0], the last pair of its Map entry. M31 is at column 6 of row 8
			// in all three grids, the board's central hole.
			L = new string[,] {
				{"---","---","---","---","---","---","C1","---","---","---","---","---","---"},
				{"---","---","---","---","---","C2","C3","---","---","---","---","---","---"},
				{"---","---","---","---","---","C4","C5","C6","---","---","---","---","---"},
				{"---","---","---","---","C7","C8","C9","C10","---","---","---","---","---"},
				{"A1","A3","A6","A10","M5","M11","M18","M26","M35","F10","F6","F3","F1 "},
				{"A2","A5","A9","M4","M10","M17","M25","M34","M43","F9","F5","F2","---"},
				{"---","A4","A8","M3","M9","M16","M24","M33","M42","M50","F8","F4","---"},
				{"---","A7","M2","M8","M15","M23","M32","M41","M49","M56","F7","---","---"},
				{"---","---","M1","M7","M14","M22","M31","M40","M48","M55","M61","---","---"},
				{"---","E10","M6","M13","M21","M30","M39","M47","M54","M60","B10","---","---"},
				{"---","E6","E9","M12","M20","M29","M38","M46","M53","M59","B9","B6","---"},
				{"E3","E5","E8","M19","M28","M37","M45","M52","M58","B8","B5","B3","---"},
				{"E1","E2","E4","E7","M27","M36","M44","M51","M57","B7","B4","B2","B1 "},
				{"---","---","---","---","D7","D8","D9","D10","---","---","---","---","---"},
				{"---","---","---","---","---","D4","D5","D6","---","---","---","---","---"},
				{"---","---","---","---","---","D2","D3","---","---","---","---","---","---"},
				{"---","---","---","---","---","---","D1","---","---","---","---","---","---"}
			};


			// Hashtable.Add throws on a key that is already present. Because the tables are
			// static, a second Board would fail at the first Add without these Clear calls.
			Holes.Clear ();
			Map.Clear ();
			// All 121 holes start as "*", so the board begins fully empty. Occupancy has to be
			// written into Holes with a value other than "*" before a ball can block or be hopped
			// over.
			Holes.Add ("A1", "*");
			Holes.Add ("A2", "*");
			Holes.Add ("A3", "*");
			Holes.Add ("A4", "*");
			Holes.Add ("A5", "*");
			Holes.Add ("A6", "*");
			Holes.Add ("A7", "*");
			Holes.Add ("A8", "*");
			Holes.Add ("A9", "*");
			Holes.Add ("A10", "*");
			Holes.Add ("B1", "*");
			Holes.Add ("B2", "*");
			Holes.Add ("B3", "*");
			Holes.Add ("B4", "*");
			Holes.Add ("B5", "*");
			Holes.Add ("B6", "*");
			Holes.Add ("B7", "*");
			Holes.Add ("B8", "*");
			Holes.Add ("B9", "*");
			Holes.Add ("B10", "*");
			Holes.Add ("C1", "*");
			Holes.Add ("C2", "*");
			Holes.Add ("C3", "*");
			Holes.Add ("C4", "*");
			Holes.Add ("C5", "*");
			Holes.Add ("C6", "*");
			Holes.Add ("C7", "*");
			Holes.Add ("C8", "*");
			Holes.Add ("C9", "*");
			Holes.Add ("C10", "*");
			Holes.Add ("D1", "*");
			Holes.Add ("D2", "*");
			Holes.Add ("D3", "*");
			Holes.Add ("D4", "*");
			Holes.Add ("D5", "*");
			Holes.Add ("D6", "*");
			Holes.Add ("D7", "*");
			Holes.Add ("D8", "*");
			Holes.Add ("D9", "*");
			Holes.Add ("D10", "*");
			Holes.Add ("E1", "*");
			Holes.Add ("E2", "*");
			Holes.Add ("E3", "*");
			Holes.Add ("E4", "*");
			Holes.Add ("E5", "*");
			Holes.Add ("E6", "*");
			Holes.Add ("E7", "*");
			Holes.Add ("E8", "*");
			Holes.Add ("E9", "*");
			Holes.Add ("E10", "*");
			Holes.Add ("F1", "*");
			Holes.Add ("F2", "*");
			Holes.Add ("F3", "*");
			Holes.Add ("F4", "*");
			Holes.Add ("F5", "*");
			Holes.Add ("F6", "*");
			Holes.Add ("F7", "*");
			Holes.Add ("F8", "*");
			Holes.Add ("F9", "*");
			Holes.Add ("F10", "*");
			Holes.Add ("M1", "*");
			Holes.Add ("M2", "*");
			Holes.Add ("M3", "*");
			Holes.Add ("M4", "*");
			Holes.Add ("M5", "*");
			Holes.Add ("M6", "*");
			Holes.Add ("M7", "*");
			Holes.Add ("M8", "*");
			Holes.Add ("M9", "*");
			Holes.Add ("M10", "*");
			Holes.Add ("M11", "*");
			Holes.Add ("M12", "*");
			Holes.Add ("M13", "*");
			Holes.Add ("M14", "*");
			Holes.Add ("M15", "*");
			Holes.Add ("M16", "*");
			Holes.Add ("M17", "*");
			Holes.Add ("M18", "*");
			Holes.Add ("M19", "*");
			Holes.Add ("M20", "*");
			Holes.Add ("M21", "*");
			Holes.Add ("M22", "*");
			Holes.Add ("M23", "*");
			Holes.Add ("M24", "*");
			Holes.Add ("M25", "*");
			Holes.Add ("M26", "*");
			Holes.Add ("M27", "*");
			Holes.Add ("M28", "*");
			Holes.Add ("M29", "*");
			Holes.Add ("M30", "*");
			Holes.Add ("M31", "*");
			Holes.Add ("M32", "*");
			Holes.Add ("M33", "*");
			Holes.Add ("M34", "*");
			Holes.Add ("M35", "*");
			Holes.Add ("M36", "*");
			Holes.Add ("M37", "*");
			Holes.Add ("M38", "*");
			Holes.Add ("M39", "*");
			Holes.Add ("M40", "*");
			Holes.Add ("M41", "*");
			Holes.Add ("M42", "*");
			Holes.Add ("M43", "*");
			Holes.Add ("M44", "*");
			Holes.Add ("M45", "*");
			Holes.Add ("M46", "*");
			Holes.Add ("M47", "*");
			Holes.Add ("M48", "*");
			Holes.Add ("M49", "*");
			Holes.Add ("M50", "*");
			Holes.Add ("M51", "*");
			Holes.Add ("M52", "*");
			Holes.Add ("M53", "*");
			Holes.Add ("M54", "*");
			Holes.Add ("M55", "*");
			Holes.Add ("M56", "*");
			Holes.Add ("M57", "*");
			Holes.Add ("M58", "*");
			Holes.Add ("M59", "*");
			Holes.Add ("M60", "*");
			Holes.Add ("M61", "*");

			// Each Point must match the grids exactly, because the move methods index B, R and L
			// with these numbers. A wrong pair would make a hole report another hole's neighbours.
			Map.Add ("A1", new Point (0, 6, 4, 12, 4, 0));
			Map.Add ("A2", new Point (1, 5, 4, 11, 5, 0));
			Map.Add ("A3", new Point (1, 6, 5, 11, 4, 1));
			Map.Add ("A4", new Point (2, 5, 4, 10, 6, 1));
			Map.Add ("A5", new Point (2, 6, 5, 10, 5, 1));
			Map.Add ("A6", new Point (2, 7, 6, 11, 4, 2));
			Map.Add ("A7", new Point (3, 4, 4, 9, 7, 1));
			Map.Add ("A8", new Point (3, 5, 5, 9, 6, 2));
			Map.Add ("A9", new Point (3, 6, 6, 10, 5, 2));
			Map.Add ("A10", new Point (3, 7, 7, 10, 4, 3));
	
			Map.Add ("B1", new Point (16, 6, 12, 0, 12, 12));
			Map.Add ("B2", new Point (15, 5, 11, 0, 12, 11));
			Map.Add ("B3", new Point (15, 6, 12, 1, 11, 11));
			Map.Add ("B4", new Point (14, 5, 10, 1, 12, 10));
			Map.Add ("B5", new Point (14, 6, 11, 1, 11, 10));
			Map.Add ("B6", new Point (14, 7, 12, 2, 10, 11));
			Map.Add ("B7", new Point (13, 4, 9, 1, 12, 9));
			Map.Add ("B8", new Point (13, 5, 10, 2, 11, 9));
			Map.Add ("B9", new Point (13, 6, 11, 2, 10, 10));
			Map.Add ("B10", new Point (13, 7, 12, 3, 9, 10));

			Map.Add ("C1", new Point (4, 12, 12, 12, 0, 6));
			Map.Add ("C2", new Point (4, 11, 11, 11, 1, 5));
			Map.Add ("C3", new Point (5, 11, 12, 11, 1, 6));
			Map.Add ("C4", new Point (4, 10, 10, 11, 2, 5));
			Map.Add ("C5", new Point (5, 10, 11, 10, 2, 6));
			Map.Add ("C6", new Point (6, 11, 12, 10, 2, 7));
			Map.Add ("C7", new Point (4, 9, 9, 10, 3, 4));
			Map.Add ("C8", new Point (5, 9, 10, 10, 3, 5));
			Map.Add ("C9", new Point (6, 10, 11, 9, 3, 6));
			Map.Add ("C10", new Point (7, 10, 12, 9, 3, 7));

			Map.Add ("D1", new Point (12, 0, 4, 0, 16, 6));
			Map.Add ("D2", new Point (11, 0, 4, 1, 15, 5));
			Map.Add ("D3", new Point (12, 1, 5, 0, 15, 6));
			Map.Add ("D4", new Point (10, 1, 4, 2, 14, 5));
			Map.Add ("D5", new Point (11, 1, 5, 1, 14, 6));
			Map.Add ("D6", new Point (12, 2, 6, 1, 14, 7));
			Map.Add ("D7", new Point (9, 1, 4, 3, 13, 4));
			Map.Add ("D8", new Point (10, 2, 5, 2, 13, 5));
			Map.Add ("D9", new Point (11, 2, 6, 2, 13, 6));
			Map.Add ("D10", new Point (12, 3, 7, 1, 13, 7));

			Map.Add ("E1", new Point (4, 0, 0, 6, 12, 0));
			Map.Add ("E2", new Point (5, 0, 1, 5, 12, 1));
			Map.Add ("E3", new Point (4, 1, 1, 6, 11, 0));
			Map.Add ("E4", new Point (6, 1, 2, 5, 12, 2));
			Map.Add ("E5", new Point (5, 1, 2, 6, 11, 1));
			Map.Add ("E6", new Point (4, 2, 2, 7, 10, 1));
			Map.Add ("E7", new Point (7, 1, 3, 4, 12, 3));
			Map.Add ("E8", new Point (6, 2, 3, 5, 11, 2));
			Map.Add ("E9", new Point (5, 2, 3, 6, 10, 2));
			Map.Add ("E10", new Point (4, 3, 3, 7, 9, 1));

			Map.Add ("F1", new Point (12, 12, 16, 6, 4, 12));
			Map.Add ("F2", new Point (12, 11, 15, 5, 5, 11));
			Map.Add ("F3", new Point (11, 11, 15, 6, 4, 11));
			Map.Add ("F4", new Point (12, 10, 14, 5, 6, 11));
			Map.Add ("F5", new Point (11, 10, 14, 6, 5, 10));
			Map.Add ("F6", new Point (10, 11, 14, 7, 4, 10));
			Map.Add ("F7", new Point (12, 9, 13, 4, 7, 10));
			Map.Add ("F8", new Point (11, 9, 13, 5, 6, 10));
			Map.Add ("F9", new Point (10, 10, 13, 6, 5, 9));
			Map.Add ("F10", new Point (9, 10, 13, 7, 4, 9));

			Map.Add ("M1", new Point (4, 4, 4, 8, 8, 2));
			Map.Add ("M2", new Point (4, 5, 5, 8, 7, 2));
			Map.Add ("M3", new Point (4, 6, 6, 9, 6, 3));
			Map.Add ("M4", new Point (4, 7, 7, 9, 5, 3));
			Map.Add ("M5", new Point (4, 8, 8, 10, 4, 4));
			Map.Add ("M6", new Point (5, 3, 4, 7, 9, 2));
			Map.Add ("M7", new Point (5, 4, 5, 7, 8, 3));
			Map.Add ("M8", new Point (5, 5, 6, 8, 7, 3));
			Map.Add ("M9", new Point (5, 6, 7, 8, 6, 4));
			Map.Add ("M10", new Point (5, 7, 8, 9, 5, 4));
			Map.Add ("M11", new Point (5, 8, 9, 9, 4, 5));
			Map.Add ("M12", new Point (6, 3, 4, 6, 10, 3));
			Map.Add ("M13", new Point (6, 4, 5, 6, 9, 3));
			Map.Add ("M14", new Point (6, 5, 6, 7, 8, 4));
			Map.Add ("M15", new Point (6, 6, 7, 7, 7, 4));
			Map.Add ("M16", new Point (6, 7, 8, 8, 6, 5));
			Map.Add ("M17", new Point (6, 8, 9, 8, 5, 5));
			Map.Add ("M18", new Point (6, 9, 10, 9, 4, 6));
			Map.Add ("M19", new Point (7, 2, 4, 5, 11, 3));
			Map.Add ("M20", new Point (7, 3, 5, 5, 10, 4));
			Map.Add ("M21", new Point (7, 4, 6, 6, 9, 4));
			Map.Add ("M22", new Point (7, 5, 7, 6, 8, 5));
			Map.Add ("M23", new Point (7, 6, 8, 7, 7, 5));
			Map.Add ("M24", new Point (7, 7, 9, 7, 6, 6));
			Map.Add ("M25", new Point (7, 8, 10, 8, 5, 6));
			Map.Add ("M26", new Point (7, 9, 11, 8, 4, 7));
			Map.Add ("M27", new Point (8, 2, 4, 4, 12, 4));
			Map.Add ("M28", new Point (8, 3, 5, 4, 11, 4));
			Map.Add ("M29", new Point (8, 4, 6, 5, 10, 5));
			Map.Add ("M30", new Point (8, 5, 7, 5, 9, 5));
			Map.Add ("M31", new Point (8, 6, 8, 6, 8, 6));
			Map.Add ("M32", new Point (8, 7, 9, 6, 7, 6));
			Map.Add ("M33", new Point (8, 8, 10, 7, 6, 7));
			Map.Add ("M34", new Point (8, 9, 11, 7, 5, 7));
			Map.Add ("M35", new Point (8, 10, 12, 8, 4, 8));
			Map.Add ("M36", new Point (9, 2, 5, 3, 12, 5));
			Map.Add ("M37", new Point (9, 3, 6, 4, 11, 5));
			Map.Add ("M38", new Point (9, 4, 7, 4, 10, 6));
			Map.Add ("M39", new Point (9, 5, 8, 5, 9, 6));
			Map.Add ("M40", new Point (9, 6, 9, 5, 8, 7));
			Map.Add ("M41", new Point (9, 7, 10, 6, 7, 7));
			Map.Add ("M42", new Point (9, 8, 11, 6, 6, 8));
			Map.Add ("M43", new Point (9, 9, 12, 7, 5, 8));
			Map.Add ("M44", new Point (10, 3, 6, 3, 12, 6));
			Map.Add ("M45", new Point (10, 4, 7, 3, 11, 6));
			Map.Add ("M46", new Point (10, 5, 8, 4, 10, 7));
			Map.Add ("M47", new Point (10, 6, 9, 4, 9, 7));
			Map.Add ("M48", new Point (10, 7, 10, 5, 8, 8));
			Map.Add ("M49", new Point (10, 8, 11, 5, 7, 8));
			Map.Add ("M50", new Point (10, 9, 12, 6, 6, 9));
			Map.Add ("M51", new Point (11, 3, 7, 2, 12, 7));
			Map.Add ("M52", new Point (11, 4, 8, 3, 11, 7));
			Map.Add ("M53", new Point (11, 5, 9, 3, 10, 8));
			Map.Add ("M54", new Point (11, 6, 10, 4, 9, 8));
			Map.Add ("M55", new Point (11, 7, 11, 4, 8, 9));
			Map.Add ("M56", new Point (11, 8, 12, 5, 7, 9));
			Map.Add ("M57", new Point (12, 4, 8, 2, 12, 8));
			Map.Add ("M58", new Point (12, 5, 9, 2, 11, 8));
			Map.Add ("M59", new Point (12, 6, 10, 3, 10, 9));
			Map.Add ("M60", new Point (12, 7, 11, 3, 9, 9));
			Map.Add ("M61", new Point (12, 8, 12, 4, 8, 10));

		}
		
		
		//method to get available moves (foreach point first)
		public System.Collections.Generic.List<string> GetPossibleAdjacents(string ball){

		
			// Clearing first keeps AdjecentMoves from carrying entries over from an earlier ball.
			AdjecentMoves.Clear();
			System.Collections.Generic.List<string> options = new System.Collections.Generic.List<string> ();
			
			// The ball's name must be a trimmed key. Passing "C1 " with its space finds no Point,
			// and the read of p.x throws.
			Point p = (Point)Map[ball];
			int x = p.x;
			int y = p.y;
			
			int rx = p.rx;
			int ry = p.ry;
			
			int lx = p.lx;
			int ly = p.ly;
			
			
				//Board directions
	
				//1. Move up
				if (y + 1 <= 12 && B [x, y + 1] != "---") {
					
					// Checks one step along the row in each direction of each grid, giving at most
					// six candidates. Example: for M31, B row 8 gives M30 and M32, R gives M39 and
					// M23, and L gives M22 and M40. Only those still marked "*" are returned.
					if ((string)Holes [B [x, y + 1].TrimEnd ()] == "*") {
						options.Add (B [x, y + 1]);
						AdjecentMoves.Add(B[x, y + 1]);
					}
					
				}
				
				//2. Move down
				if (y - 1 >= 0 && B [x, y - 1] != "---") {
					
					if ((string)Holes [B [x, y - 1].TrimEnd ()] == "*") {
						options.Add (B [x, y - 1]);
						AdjecentMoves.Add(B[x, y - 1]);
					}
					
				}
				
				//--------------------------------------------------
	
				//R
				//1. Move up
				if (ry + 1 <= 12 && R [rx, ry + 1] != "---") {
					
					// The bound checks come before indexing because the ball may sit in column 0
					// or 12, where one direction leaves the array.
					if ((string)Holes [R [rx, ry + 1].TrimEnd ()] == "*") {
						options.Add (R [rx, ry + 1]);
						AdjecentMoves.Add(R[rx, ry + 1]);
					}
					
				}
				
				//2. Move down
				if (ry - 1 >= 0 && R [rx, ry - 1] != "---") {
					
					if ((string)Holes [R [rx, ry - 1].TrimEnd ()] == "*") {
						options.Add (R [rx, ry - 1]);
						AdjecentMoves.Add(R[rx, ry - 1]);
					}
					
				}
	
				//--------------------------------------------------
				
	
				//L
				//1. Move up
				if (ly - 1 >= 0 && L [lx, ly - 1] != "---") {
					
					// For L, the first check looks at the lower column and the second at the
					// higher one. Together they still cover both neighbours on the row.
					if ((string)Holes [L [lx, ly - 1].TrimEnd ()] == "*") {
						options.Add (L [lx, ly - 1]);
						AdjecentMoves.Add(L[lx, ly - 1]);
					}
					
				}
				
				//2. Move down
				if (ly + 1 <= 12 && L [lx, ly + 1] != "---") {
					
					if ((string)Holes [L [lx, ly + 1].TrimEnd ()] == "*") {
						options.Add (L [lx, ly + 1]);
						AdjecentMoves.Add(L[lx, ly + 1]);
					}
					
				}
				
			

			// Holes that are off the board or occupied are left out. A ball with no free neighbour
			// gets an empty list.
			return options;
		}
		
		
		//method to get available moves (foreach point first)
		public System.Collections.Generic.List<string> GetPossibleHops(string ball){

			
			// Each of the six direction blocks below finds at most one landing hole. It scans
			// outward from the ball to the first occupied hole, the pivot, which lies at some
			// distance d. The landing hole lies d cells beyond the pivot, making the jump
			// symmetric, and every cell from the pivot to the landing must be a hole marked "*".
			// Hops are not chained: each landing is found from the ball's current position only.
			System.Collections.Generic.List<string> options = new System.Collections.Generic.List<string> ();
			
			// Like GetPossibleAdjacents, this needs a trimmed name that is in Map.
			Point p = (Point)Map[ball];
			int x = p.x;
			int y = p.y;
			
			int rx = p.rx;
			int ry = p.ry;
			
			int lx = p.lx;
			int ly = p.ly;
			
			
			//Board directions
			
			//1. Move up
			if (y + 1 <= 12) {				
				int end = 0;
			
				
				// The scan passes both empty holes and "---" cells, and it stops only at the first
				// occupied hole. If the row holds no occupied hole beyond the ball, this direction
				// gives nothing.
				for (int i = (y+1); i <= 12; i++) {
					if(B[x,i] != "---"){
						// found a ball to hop
						//check if hole is occupied
						if((string)Holes [B [x, i].TrimEnd ()] != "*"){
							
							// Example on B row 8 with the ball at M31 (column 6), where M32 at
							// column 7 is empty and M33 at column 8 is occupied. Then i=8 and
							// countBall=2, so investigatedFurther=10 and the jump must land at
							// column 10, M35.
							int countBall = i - y;
							int investigatedFurther = i + countBall;
							
							//check if points ahead exist
							if(investigatedFurther <= 12){
								//check if all the points along the way are free (i.e. the ball can move to that hole))
								end = i + 1;
								// Checks columns i+1 through i+countBall. It stops at a "---" cell
								// or an occupied hole, which leaves end no greater than
								// countBall+i. Continuing the example, columns 9 (M34) and 10
								// (M35) are empty, so end reaches 11.
								for(; end <= (countBall+i); end++){
									if(B[x,end] != "---"){
										if((string)Holes [B [x, end].TrimEnd ()] != "*"){
											break;
										}
									}else{
										break;
									}
								}
								//and add final hole option to move to if all are free
								if(end > (countBall+i)){
									// end is countBall+i+1 only when every checked cell passed, so
									// end-1 is the landing column. In the example this is 10,
									// which adds M35.
									options.Add (B [x, end-1]);
								}
							}
							
							// Only the nearest occupied hole can serve as a pivot. A failed
							// landing check does not let the scan look for a pivot further along
							// the row.
							break;
							
						}
					}
				}
				
				
			
				
			}


			//--------------------------------------------------
			
			
			//2. Move down
			if (y - 1 >= 0) {				
				int end = 0;
				
				
				// Mirrors the block above toward column 0. The landing column is i minus
				// countBall, and it has to be 0 or more.
				for (int i = (y-1); i >= 0; i--) {
					if(B[x,i] != "---"){
						// found a ball to hop
						//check if hole is occupied
						if((string)Holes [B [x, i].TrimEnd ()] != "*"){
							
							// Example: with the ball at column 6 and the first occupied hole at
							// column 5, countBall=1. The only cell checked is column 4, which
							// becomes the landing if empty.
							int countBall = y - i;
							int investigatedFurther = i - countBall;
							
							//check if points ahead exist
							if(investigatedFurther >= 0){
								//check if all the points along the way are free (i.e. the ball can move to that hole))
								end = i - 1;
								for(; end >= (i - countBall); end--){
									if(B[x,end] != "---"){
										if((string)Holes [B [x, end].TrimEnd ()] != "*"){
											break;
										}
									}else{
										break;
									}
								}
								//and add final hole option to move to if all are free
								if(end < (i - countBall)){
									// The inner loop ends below i - countBall only when every cell
									// passed, so end+1 equals i - countBall, the landing column.
									options.Add (B [x, end+1]);
								}
							}
							
							break;
							
						}
					}
				}

			
				
			}

			
			//--------------------------------------------------
			//R
			
			
			//1. Move up
			if (ry + 1 <= 12) {				
				int end = 0;
				
				
				// The same scan along the R row through rx, using the R grid for both the pivot
				// and the landing.
				for (int i = (ry+1); i <= 12; i++) {
					if(R[rx,i] != "---"){
						// found a ball to hop
						//check if hole is occupied
						if((string)Holes [R [rx, i].TrimEnd ()] != "*"){
							
							int countBall = i - ry;
							int investigatedFurther = i + countBall;
							
							//check if points ahead exist
							if(investigatedFurther <= 12){
								//check if all the points along the way are free (i.e. the ball can move to that hole))
								end = i + 1;
								for(; end <= (countBall+i); end++){
									if(R[rx,end] != "---"){
										if((string)Holes [R [rx, end].TrimEnd ()] != "*"){
											break;
										}
									}else{
										break;
									}
								}
								//and add final hole option to move to if all are free
								if(end > (countBall+i)){
									options.Add (R [rx, end-1]);
								}
							}
							
							break;
							
						}
					}
				}
				
				
				
				
			}
			
			
			//--------------------------------------------------
			
			
			//2. Move down
			if (ry - 1 >= 0) {				
				int end = 0;
				
				
				// The R scan toward column 0, with the same countBall arithmetic as the B downward
				// block.
				for (int i = (ry-1); i >= 0; i--) {
					if(R[rx,i] != "---"){
						// found a ball to hop
						//check if hole is occupied
						if((string)Holes [R [rx, i].TrimEnd ()] != "*"){
							
							int countBall = ry - i;
							int investigatedFurther = i - countBall;
							
							//check if points ahead exist
							if(investigatedFurther >= 0){
								//check if all the points along the way are free (i.e. the ball can move to that hole))
								end = i - 1;
								for(; end >= (i - countBall); end--){
									if(R[rx,end] != "---"){
										if((string)Holes [R [rx, end].TrimEnd ()] != "*"){
											break;
										}
									}else{
										break;
									}
								}
								//and add final hole option to move to if all are free
								if(end < (i - countBall)){
									options.Add (R [rx, end+1]);
								}
							}
							
							break;
							
						}
					}
				}

				
			}
			
			
			//--------------------------------------------------
			//L
			
			
			//1. Move up
			if (ly - 1 >= 0) {				
				int end = 0;
				
				
				// This L block walks toward column 0 while its partner walks toward column 12.
				// Between them they cover both ends of the L row.
				for (int i = (ly-1); i >= 0; i--) {
					if(L[lx,i] != "---"){
						// found a ball to hop
						//check if hole is occupied
						if((string)Holes [L [lx, i].TrimEnd ()] != "*"){
							
							int countBall = ly - i;
							int investigatedFurther = i - countBall;
							
							//check if points ahead exist
							if(investigatedFurther >= 0){
								//check if all the points along the way are free (i.e. the ball can move to that hole))
								end = i - 1;
								for(; end >= (i - countBall); end--){
									if(L[lx,end] != "---"){
										if((string)Holes [L [lx, end].TrimEnd ()] != "*"){
											break;
										}
									}else{
										break;
									}
								}
								//and add final hole option to move to if all are free
								if(end < (i - countBall)){
									options.Add (L [lx, end+1]);
								}
							}
							
							break;
							
						}
					}
				}

				
				
				
			}
			
			//--------------------------------------------------
			
			
			//2. Move down
			if (ly + 1 <= 12) {				
				int end = 0;
				
				
				// The last direction, along the L row toward column 12. It uses the same landing
				// test as the B upward block.
				for (int i = (ly+1); i <= 12; i++) {
					if(L[lx,i] != "---"){
						// found a ball to hop
						//check if hole is occupied
						if((string)Holes [L [lx, i].TrimEnd ()] != "*"){
							
							int countBall = i - ly;
							int investigatedFurther = i + countBall;
							
							//check if points ahead exist
							if(investigatedFurther <= 12){
								//check if all the points along the way are free (i.e. the ball can move to that hole))
								end = i + 1;
								for(; end <= (countBall+i); end++){
									if(L[lx,end] != "---"){
										if((string)Holes [L [lx, end].TrimEnd ()] != "*"){
											break;
										}
									}else{
										break;
									}
								}
								//and add final hole option to move to if all are free
								if(end > (countBall+i)){
									options.Add (L [lx, end-1]);
								}
							}
							
							break;
							
						}
					}
				}
				
				
			}
			
			// Up to six names, in the order B, R, L, and each may carry the trailing space from
			// its grid cell. An empty list means no hop is available from this position.
			return options;
		}
		
		
		/// <summary>
		/// Moves only when the destination holds "*". It copies the source's value there and marks
		/// the source "*". It does not consult Map or the grids, so any two known names are
		/// accepted as long as the destination is empty. An occupied destination leaves Holes
		/// unchanged.
		/// </summary>
		public void MoveBall(string from, string to){
			// TrimEnd lets the spaced names returned by the move methods be passed back in
			// directly. A name that is not in Holes gives null here, and calling Equals on it
			// throws.
			if (Holes [to.TrimEnd ()].Equals("*")) {
				
				// The destination must be written before the source is reset. Reversing these two
				// lines would copy "*" into the destination and lose the ball.
				Holes[to.TrimEnd ()] = (string)Holes[from.TrimEnd ()];
				Holes[from.TrimEnd ()] = "*";
				
			}
		}

	}
}
