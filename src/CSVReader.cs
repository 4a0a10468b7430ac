using UnityEngine;
using System;
using System.Linq;
using System.Text.RegularExpressions;


public class CSVReader
{
	/// <summary>
	/// Prints the grid row by row with "|" between cells. GetUpperBound gives the last index, so
	/// the extra final row and column that SplitCsvGrid allocates are left out.
	/// </summary>
	public static void DebugOutputGrid(string[,] grid)
	{
		string textOutput =string.Empty;
		for (int y = 0; y < grid.GetUpperBound(1); y++) {
			// Run Along X
			for (int x = 0; x < grid.GetUpperBound(0); x++) {
				// Get the Cell Value and Add it to the current line
				textOutput += grid[x,y];
				textOutput += "|";
			}
			// Append a new line at the End of Each Row
			textOutput += "\n";
		}
		
		// Send the Output to the Debug Log
		Debug.Log(textOutput);
	}
	
	// Splits a CSV file into a 2D string array
	public static string[,] SplitCsvGrid(string csvText)
	{
		// Split into lines
		string[] lines = csvText.Split("\n"[0]);
		
		// Find the longest line by string length
		int longestLine = 0;
		for (int x = 0; x < lines.Length; x++) {
			// Split the current line into cells
			string[] cells = SplitCsvLine(lines[x]);
			// Check the current length against the longest
			longestLine = Mathf.Max(longestLine, cells.Length);
		}
		
		// Create the new array using the longest line's width
		string[,] outputGrid = new string[longestLine + 1, lines.Length + 1];
		// Loop through each line and transfer it into the final array
		for (int y = 0; y < lines.Length; y++) {
			// Lines are split on '\n' only, so a trailing '\r' stays in the text; the cell regex
			// does not put it into unquoted cells.
			string[] row = SplitCsvLine(lines[y]);
			for (int x = 0; x < row.Length; x++) {
				outputGrid[x, y] = row[x];
				
				// This line was added to fix a problem with missing quotes
				outputGrid[x, y] = outputGrid[x, y].Replace("\"\"", "\"");
			}
		}
		
		// Return the finished array
		return outputGrid;
	}
	
	public static string[] SplitCsvLine(string line)
	{
		// With ExplicitCapture only the named group x captures, so Groups[1] is x. The branches
		// match an empty cell before a comma or line break, a quoted cell with doubled quotes
		// (outer quotes dropped), or a plain cell.
		return (from System.Text.RegularExpressions.Match m in 
			Regex.Matches(line,
		              @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)", 
		              RegexOptions.ExplicitCapture)
			select m.Groups[1].Value).ToArray ();
	}
	
}
