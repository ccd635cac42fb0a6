/*
 * Copies a VOLT project line by line, giving glyph and anchor definitions the glyph indices from a
 * separate definition file. Main first builds a name-to-index table from the .vtd file, then
 * rewrites the .vtp file into the new path.
 */
namespace VOLTGlyphReorderer
{
	using System;
	using System.IO;
	using System.Collections;

	class VOLTGlyphReorderer
	{
		static bool IsGlyphDef(string input)
		{
			return input.StartsWith("DEF_GLYPH ");
		}

		static bool IsAnchorDef(string input)
		{
			return input.StartsWith("DEF_ANCHOR ");
		}

		static void ShowUsage()
		{
			System.Console.WriteLine();
			System.Console.WriteLine("Usage:  VOLTGlyphReorderer.exe GlyphDef.vtd OldProject.vtp NewProject.vtp");
		}

		[STAThread]
		static void Main(string[] args)
		{
			// Three arguments are required, and the extension of the output path is not checked.
			if (args.Length < 3 || !args[0].EndsWith(".vtd") || !args[1].EndsWith(".vtp"))
			{
				ShowUsage();
				return;
			}
			Hashtable Glyphs = new Hashtable();
			StreamReader reader = File.OpenText(args[0]);
			while (reader.Peek() != -1)
			{
				string line = reader.ReadLine();
				if (IsGlyphDef(line))
				{
					string[] tokens = line.Split(' ');
					// Strips the first and last character, so a quoted name "a" becomes a; token 3
					// must parse as 0 to 65535.
					string GDGlyphName = tokens[1].Substring(1, tokens[1].Length - 2);
					ushort GDIndex = UInt16.Parse(tokens[3]);
					// A repeated name makes Add throw.
					Glyphs.Add(GDGlyphName, GDIndex);
				}
			}
			reader.Close();

			StreamReader reader2 = File.OpenText(args[1]);
			StreamWriter writer = File.CreateText(args[2]);
			while (reader2.Peek() != -1)
			{
				string line = reader2.ReadLine();
				string OutLine;
				if (IsGlyphDef(line))
				{
					string[] tokens = line.Split(' ');
					string GlyphName = tokens[1].Substring(1, tokens[1].Length - 2);
					object Index = Glyphs[GlyphName];
					// Glyphs missing from the table keep their index.
					if (Index != null)
					{
						tokens[3] = Index.ToString();
					}
					OutLine = "";
					// Each token gets a trailing space, including the last.
					for (int i=0; i<tokens.Length; i++)
					{
						OutLine += tokens[i] + " ";
					}
				}
				else if (IsAnchorDef(line))
				{
					string[] tokens = line.Split(' ');
					// The name is taken from the sixth token as-is, and the index goes into the
					// fourth.
					string GlyphName = tokens[5];
					object Index = Glyphs[GlyphName];
					if (Index != null)
					{
						tokens[3] = Index.ToString();
					}
					OutLine = "";
					for (int i=0; i<tokens.Length; i++)
					{
						OutLine += tokens[i] + " ";
					}
				}
				else
				{
					OutLine = line;
				}
				writer.WriteLine(OutLine);
			}
			reader2.Close();
			writer.Close();
		}
	}
}
