// Stand-in for the device's screen-rotation helpers, ppcorient\lndsc90.exe and ppcorient\prtr0.exe.
// This machine has no screen to rotate, so the helper does nothing but end.
namespace PPCOrient
{
    internal class Program
    {
        private static void Main(string[] args)
        {
        }
    }
}
