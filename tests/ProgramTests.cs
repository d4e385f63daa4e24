/*
 * Drives the program through a pseudo-terminal. Each test opens a fresh Terminal, picks a mode
 * from the menu with arrow keys and Enter, types one line, and waits for the expected text.
 * Expected strings include the leading newline and the trailing carriage return and line feed that
 * the terminal writes around the result.
 */
using System.Threading;
using Xunit;
using static CatBinaryCS.Tests.Terminal;

namespace CatBinaryCS.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void EncodingTurnsEachCharacterIntoItsCode()
        {
            using var terminal = new Terminal();
            // Down then Up moves the selection back to Encoding before Enter, so the menu is
            // exercised in both directions.
            terminal.Run("Çığüşö İ 5!", Down, Up, Enter);
            terminal.Expect("\ntetttttttgttgtttgşşgşgştşşşşgtggşşşş6666şşşl\r\n");
        }

        [Fact]
        public void DecodingTurnsCodesBackIntoText()
        {
            using var terminal = new Terminal();
            terminal.Run("tşggtşşşggttgşgşşşşş77778888şgtt", Down, Enter);
            terminal.Expect("\nKedi 42.\r\n");
        }

        [Fact]
        public void EncodingMarksUnknownCharactersAndCollapsesNull()
        {
            using var terminal = new Terminal();
            terminal.Run("€%null%!", Enter);
            terminal.Expect("\n????nullşşşl\r\n");
        }

        [Fact]
        public void DecodingRejectsBadLengthsAndDropsGroupsWithNoCharacter()
        {
            using var terminal = new Terminal();
            terminal.Run("abc", Down, Enter);
            terminal.Expect("Invaild code");
            // The pause shows the error screen holds until a key arrives; the menu returns only
            // after the x is sent.
            Thread.Sleep(1000);
            Assert.DoesNotContain("->Encoding", terminal.Screen);
            terminal.Send("x");
            terminal.Expect("->Encoding");

            // This reuses the same Terminal, which is back at the menu, so Down again selects
            // Decoding.
            terminal.Run("gttglele????nullgtgt", Down, Enter);
            terminal.Expect("\nas\r\n");
            terminal.Send("x");
            terminal.Expect("->Encoding");
        }
    }
}
