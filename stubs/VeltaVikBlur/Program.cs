// Stand-in for the VeltaVik Blur utility, which is not part of this source: the installer embeds
// and installs this exe in its place. It only says what it is and ends.
class Program
{
    static void Main()
    {
        System.Console.WriteLine("VeltaVikBlur.exe: stand-in for the VeltaVik Blur utility.");
    }
}
