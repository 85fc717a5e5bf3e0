// Stand-in for DXSETUP.exe, Microsoft's DirectX end-user runtime setup (a host program).
// CustomInstaller unpacks it with the DirectX cab files into TEMP and starts it with /silent;
// this plain stand-in installs nothing: it accepts /silent and exits 0 (success).
namespace DXSETUP
{
    static class Program
    {
        static int Main(string[] args)
        {
            return 0;
        }
    }
}
