/*
 * Runs a console loop that turns text into a fixed four-character code per symbol and back again.
 * Each pass shows a two-item menu driven by the arrow keys and Enter, then reads one line.
 * Encoding finds each character's position in a character list and emits the code at the same
 * position in a parallel table. Decoding splits the input into four-character groups and maps each
 * matching code back to its character. Both arrays are built once in Main and shared by both
 * directions, so their position-by-position pairing is what keeps the two directions consistent.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace CatBinaryCS
{
    class Program
    {
        static void Main(string[] args)
        {
            // The standard-input stream and reader take their buffer size from the managed heap
            // size reported at startup.
            int buffer = (int)GC.GetTotalMemory(false);
            Console.OutputEncoding = Encoding.UTF8;
            Stream inputStream = Console.OpenStandardInput(buffer);
            Console.SetIn(new StreamReader(inputStream, Console.InputEncoding, detectEncodingFromByteOrderMarks: true, bufferSize: buffer));
            Console.Title = "CatBinary Encoding/Decoding";
            // Position i in this list pairs with codeList[i]; reordering or inserting an entry in
            // one without the other changes every code after it.
            string charList = " \tqwertyuıopğüasdfghjklşi,<zxcvbnmöç.QWERTYUIOPĞÜASDFGHJKLŞİ;>ZXCVBNMÖÇ:/\\1234567890\"!'^+%&/()=?_-*∞";
            char[] chars = new char[charList.Length];
            for (int i = 0; i < charList.Length; i++)
            {
                chars[i] = charList[i];
            }

            string[] codeList = new string[]
            {
                "şşşş","şşşt","şştş","ştşş","tşşş","tşşt","tştş","ttşş","ttşt","tttt","tttg","ttgt","tgtt","gttt","gttg","gtgt","ggtt","ggtg","gggg",
                "şşşg","şşgş","şgşş","gşşş","gşşg","gşgş","ggşş","ggşg","gggş","gşşt","gştş","gtşş","gttş","gtşt","gştt","şgşt","şgtş","şgtt","şttg",
                "tştg","tşşg","ttşg","şggg","şggt","şgtg","ştgg","şşgg","tggg","ttgg","tggş","tgşş","tgşg","şşgt","tşgt","ştgt","ggşt","ggtş","tşgg",
                "tşgş","gggt","gtgg","gtgş","gtşg","şştg","gştg","gşgt","eeee","teee","ttee","ttte","ettt","tett","eeet","etet","teet","9999","8888",
                "2222","7777","6666","1111","4444","3333","5555","0101","''''","şşşl","şşlş","şlşş","lşşş","lşşl","lşlş","llşş","llşl","lllş","llll",
                "eeel","eele","elee","leee","leel","null","lele","llee","llel","llle"
            };

            while (true)
            {
                Console.Clear();
                Console.WriteLine("->Encoding\nDecoding");
                string inp = "";
                // Starts at "n", so pressing Enter without touching the arrows selects encoding.
                string inpSelect = "n";
                while (true)
                {
                    var key = Console.ReadKey(true).Key;
                    if (key == ConsoleKey.DownArrow)
                    {
                        Console.Clear();
                        Console.WriteLine("Encoding\n->Decoding");
                        inpSelect = "d";
                    }
                    if (key == ConsoleKey.UpArrow)
                    {
                        Console.Clear();
                        Console.WriteLine("->Encoding\nDecoding");
                        inpSelect = "n";
                    }
                    if (key == ConsoleKey.Enter)
                    {
                        inp = inpSelect;
                        Console.Clear();
                        break;
                    }
                }

                // Any selection other than "n" falls through to decoding.
                if (inp.Contains('n'))
                {
                    Console.WriteLine("Encoding");
                    string res = "";
                    Console.Write("Input: ");
                    inp = Console.ReadLine();
                    for (int i = 0; i < inp.Length; i++)
                    {
                        try
                        {
                            // FindIndex returns -1 for a character not in the list, and indexing
                            // codeList with -1 throws; the catch turns that into "????". For
                            // example, a character that charList lacks, placed between two listed
                            // letters, yields code, "????", code.
                            res += codeList[chars.ToList().FindIndex(n => n == inp[i])];
                        }
                        catch (Exception)
                        {
                            res += "????";
                        }
                    }
                    Console.WriteLine(res.Replace("lşşlgtştttştgşşşgşşşlşşl", "null"));
                    Console.ReadKey(true);
                }
                else
                {
                    Console.WriteLine("Decoding");
                    string res = "";
                    Console.Write("Input: ");
                    inp = Console.ReadLine();
                    // Every code is exactly four characters, so an input length of 10 is rejected,
                    // while 8 is read as two groups.
                    if (inp.Length % 4 != 0)
                    {
                        Console.WriteLine("Invaild code");
                        Console.ReadKey(true);
                    }
                    else
                    {
                        for (int i = 0; i < inp.Length; i += 4)
                        {
                            string group = inp.Substring(i, 4);

                            // A "null" group adds nothing to the output.
                            if (group == "null")
                            {
                                res += string.Empty;
                            }
                            else
                            {
                                // Only the first chars.Length entries of codeList are checked, and
                                // a group that matches none of them is dropped without any marker.
                                for (int index = 0; index < chars.Length; index++)
                                {
                                    if (group == codeList[index])
                                    {
                                        // The character is taken from the first position in
                                        // codeList that holds this group.
                                        res += chars[codeList.ToList().FindIndex(n => n == group)].ToString();
                                    }
                                }
                            }
                        }
                        Console.WriteLine(res);
                        Console.ReadKey(true);
                        Console.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// Encodes the string to UTF-8 bytes and decodes it again.
        /// </summary>
        static string GetUTF8String(string line)
        {
            return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(line));
        }

        /// <summary>
        /// Does the same UTF-8 round trip for a single character and returns the result as a
        /// string.
        /// </summary>
        static string GetUTF8Char(char ch)
        {
            char[] array = new char[] { ch };
            return Encoding.UTF8.GetString(Encoding.UTF8.GetBytes(array));
        }
    }
}
