/*
 * Runs the reorderer program in-process through its assembly entry point and checks the console
 * text and files it leaves behind. One test builds a glyph definition file and an old project in a
 * temporary folder, then checks the new project; the other checks the usage path.
 */
namespace VOLTGlyphReorderer.Tests
{
	using System;
	using System.IO;
	using System.Reflection;
	using Xunit;

	public class VOLTGlyphReordererTests
	{
		static string Run(params string[] args)
		{
			// Console output is captured so the test can read printed text; the finally block puts
			// the original writer back even if the entry point throws.
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			Console.SetOut(output);
			try
			{
				Assembly.Load("VOLTGlyphReorderer").EntryPoint.Invoke(null, new object[] { args });
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		[Fact]
		public void ReorderRenumbersGlyphAndAnchorLines()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			string vtd = Path.Combine(folder, "GlyphDef.vtd");
			string oldVtp = Path.Combine(folder, "Old.vtp");
			string newVtp = Path.Combine(folder, "New.vtp");
			File.WriteAllLines(vtd, new[] {
				"DEF_GLYPH \"a\" ID 5 TYPE BASE END_GLYPH",
				"DEF_GLYPH \"b\" ID 3 TYPE BASE END_GLYPH" });
			File.WriteAllLines(oldVtp, new[] {
				"DEF_GLYPH \"a\" ID 1 TYPE BASE END_GLYPH",
				"DEF_GLYPH \"c\" ID 2 TYPE BASE END_GLYPH",
				"DEF_ANCHOR \"top\" ON 1 GLYPH a COMPONENT 1 AT POS DX 250 END_POS END_ANCHOR",
				"DEF_LOOKUP \"liga\"" });

			Run(vtd, oldVtp, newVtp);

			// Glyph a takes ID 5 from the definition file, and c, absent there, keeps 2. The
			// anchor's ON 1 becomes 5 to match a. Rewritten glyph and anchor lines gain a trailing
			// space, while the lookup line is unchanged.
			Assert.Equal(new[] {
				"DEF_GLYPH \"a\" ID 5 TYPE BASE END_GLYPH ",
				"DEF_GLYPH \"c\" ID 2 TYPE BASE END_GLYPH ",
				"DEF_ANCHOR \"top\" ON 5 GLYPH a COMPONENT 1 AT POS DX 250 END_POS END_ANCHOR ",
				"DEF_LOOKUP \"liga\"" }, File.ReadAllLines(newVtp));
		}

		[Fact]
		public void WrongExtensionPrintsUsageAndWritesNothing()
		{
			string folder = Directory.CreateTempSubdirectory().FullName;
			string newVtp = Path.Combine(folder, "New.vtp");

			// None of these paths exist, and a .txt definition file is expected to give usage text
			// without creating New.vtp.
			string output = Run(Path.Combine(folder, "GlyphDef.txt"), Path.Combine(folder, "Old.vtp"), newVtp);

			Assert.Contains("Usage:", output);
			Assert.False(File.Exists(newVtp));
		}
	}
}
