// An example host standing in for Windows Installer / InstallUtil, which don't run here: it
// hands the custom action its parameters and commits it, as they do at the end of an install.
using System.Collections;
using System.Configuration.Install;

namespace JalviRel.InstallerCA.Example
{
    class Program
    {
        static void Main(string[] args)
        {
            CustomAction action = new CustomAction();
            action.Context = new InstallContext(null, args);
            action.Commit(new Hashtable());
        }
    }
}
