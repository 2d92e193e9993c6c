/*
 * Runs an interactive console loop that asks for a length and which character groups to use,
 * builds a random password with GeneratePassword, prints it, and appends it to a text file through
 * SavePasswordToFile. Each round reads its settings fresh, so nothing carries over between
 * passwords except the file's contents. The loop repeats only while the user presses Q.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PasswordGenerator
{
    class Program
    {
        static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;

            while (true)
            {
                Console.Clear();
                Console.ForegroundColor = ConsoleColor.Cyan;
                Console.WriteLine(@"
                                                                                              
                                                                                             
                                   ___      ,---,                                            
      ,---,          ,-.----.    ,--.'|_  ,--.' |      .--.,                                 
    ,---.'|          \    /  \   |  | :,' |  |  :    ,--.'  \                        __  ,-. 
    |   | :          |   :    |  :  : ' : :  :  :    |  | /\/                      ,' ,'/ /| 
    |   | |   ,---.  |   | .\ :.;__,'  /  :  |  |,--.:  : :     ,---.     ,--.--.  '  | |' | 
  ,--.__| |  /     \ .   : |: ||  |   |   |  :  '   |:  | |-,  /     \   /       \ |  |   ,' 
 /   ,'   | /    /  ||   |  \ ::__,'| :   |  |   /' :|  : :/| /    /  | .--.  .-. |'  :  /   
.   '  /  |.    ' / ||   : .  |  '  : |__ '  :  | | ||  |  .'.    ' / |  \__\/: . .|  | '    
'   ; |:  |'   ;   /|:     |`-'  |  | '.'||  |  ' | :'  : '  '   ;   /|  ,"" .--.; |;  : |    
|   | '/  ''   |  / |:   : :     ;  :    ;|  :  :_:,'|  | |  '   |  / | /  /  ,.  ||  , ;    
|   :    :||   :    ||   | :     |  ,   / |  | ,'    |  : \  |   :    |;  :   .'   \---'     
 \   \  /   \   \  / `---'.|      ---`-'  `--''      |  |,'   \   \  / |  ,     .-./         
  `----'     `----'    `---`                         `--'      `----'   `--`---'             
                                                                                             

       Password Generator Tool v2 
" + "\r\n");
                Console.ResetColor();

                Console.Write("Enter password length (default 12): ");
                // Empty, non-numeric, zero or negative input falls back to 12, so "abc" and "-5"
                // both give a 12-character password.
                if (!int.TryParse(Console.ReadLine(), out int length) || length <= 0) length = 12;

                Console.Write("Include uppercase letters? (y/n): ");
                // Only an answer that lowercases to exactly "y" counts as yes, so "yes", an empty
                // line or null from closed input all mean no.
                bool includeUppercase = Console.ReadLine()?.ToLower() == "y";

                Console.Write("Include digits? (y/n): ");
                bool includeDigits = Console.ReadLine()?.ToLower() == "y";

                Console.Write("Include special characters? (y/n): ");
                bool includeSpecial = Console.ReadLine()?.ToLower() == "y";

                string password = GeneratePassword(length, includeUppercase, includeDigits, includeSpecial);
                Console.ForegroundColor = ConsoleColor.Green;
                Console.WriteLine("\nGenerated Password: " + password + "\n");
                Console.ResetColor();

                SavePasswordToFile(password);
                Console.WriteLine("Password saved to passwords.txt");

                Console.WriteLine("\nPress 'Q' to generate another password or any other key to exit.");
                // Passing true keeps the pressed key from being echoed, and only Q starts another
                // round.
                if (Console.ReadKey(true).Key != ConsoleKey.Q) break;
            }
        }

        /// <summary>
        /// Lowercase letters are always in the set, and each selected group is appended in a fixed
        /// order, which fixes the index of every character.
        /// </summary>
        internal static string GeneratePassword(int length, bool includeUppercase, bool includeDigits, bool includeSpecial)
        {
            StringBuilder charSet = new StringBuilder("abcdefghijklmnopqrstuvwxyz");
            if (includeUppercase) charSet.Append("ABCDEFGHIJKLMNOPQRSTUVWXYZ");
            if (includeDigits) charSet.Append("0123456789");
            if (includeSpecial) charSet.Append("!@#$%^&*()");

            if (charSet.Length == 0) return "Error: No character sets selected.";

            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                char[] password = new char[length];
                // The four-byte buffer is reused and fully overwritten by each GetBytes call.
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    // The four random bytes are read as an unsigned 32-bit integer and reduced
                    // modulo the set size; with all groups the set holds 72 characters, so a value
                    // of 100 gives 100 % 72 = 28, which is 'C' (26 lowercase letters, then 'A' at
                    // 26 and 'B' at 27).
                    password[i] = charSet[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)charSet.Length)];
                }
                return new string(password);
            }
        }

        internal static void SavePasswordToFile(string password)
        {
            string filePath = "passwords.txt";
            try
            {
                // Append mode adds one line to the end of passwords.txt in the current working
                // directory, creating the file if it is absent, and disposing the writer closes
                // the file after each call.
                using (StreamWriter writer = new StreamWriter(filePath, true))
                {
                    writer.WriteLine(password);
                }
            }
            catch (Exception ex)
            {
                // Any failure opening or writing the file is shown in red and swallowed, so the
                // caller carries on as if the save succeeded.
                Console.ForegroundColor = ConsoleColor.Red;
                Console.WriteLine("Error saving password: " + ex.Message);
                Console.ResetColor();
            }
        }
    }
}
