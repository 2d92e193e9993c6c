/*
 * Tests Program's password generator and its file saving. The generator is checked against the
 * character sets that each flag allows. The save method is checked for appending lines and for
 * printing an error. The save test changes process-wide state (the working directory and console
 * output), so it restores both in a finally block.
 */
using System;
using System.IO;
using Xunit;

namespace PasswordGenerator.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// Lowercase letters are allowed in every case, and each flag adds one more set on top of
        /// them.
        /// </summary>
        const string Lowercase = "abcdefghijklmnopqrstuvwxyz";

        [Theory]
        [InlineData(false, false, false, "")]
        [InlineData(true, false, false, "ABCDEFGHIJKLMNOPQRSTUVWXYZ")]
        [InlineData(false, true, false, "0123456789")]
        [InlineData(false, false, true, "!@#$%^&*()")]
        public void GeneratePasswordUsesOnlyTheChosenSets(bool includeUppercase, bool includeDigits, bool includeSpecial, string added)
        {
            string password = Program.GeneratePassword(200, includeUppercase, includeDigits, includeSpecial);

            Assert.Equal(200, password.Length);
            Assert.All(password, c => Assert.Contains(c, Lowercase + added));
            // The empty case skips this, since it adds no set that must appear.
            if (added.Length > 0) Assert.Contains(password, c => added.Contains(c));
        }

        [Fact]
        public void SavePasswordToFileAppendsOrReportsTheError()
        {
            string oldDirectory = Directory.GetCurrentDirectory();
            TextWriter oldOut = Console.Out;
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                Directory.SetCurrentDirectory(folder);
                Program.SavePasswordToFile("first");
                Program.SavePasswordToFile("second");
                // The second call must append a line rather than overwrite the file.
                Assert.Equal(new[] { "first", "second" }, File.ReadAllLines("passwords.txt"));

                File.Delete("passwords.txt");
                // A directory with the file's name makes the write fail, so the error message path
                // runs.
                Directory.CreateDirectory("passwords.txt");
                StringWriter output = new StringWriter();
                Console.SetOut(output);
                Program.SavePasswordToFile("third");
                Assert.StartsWith("Error saving password: ", output.ToString());
            }
            finally
            {
                Console.SetOut(oldOut);
                // The working directory is restored first, so the temporary folder is no longer in
                // use when it is deleted recursively.
                Directory.SetCurrentDirectory(oldDirectory);
                Directory.Delete(folder, true);
            }
        }
    }
}
