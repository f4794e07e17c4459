/*
 * Drives CustomAction's commit the way the example host does, building an InstallContext from
 * "name=value" arguments and calling Commit, then checks the effect on the file system. One test
 * builds a temporary folder tree and checks which folders end up read-only. The other checks that
 * a commit with no project list throws nothing.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using Xunit;

namespace JalviRel.InstallerCA.Tests
{
    public class CustomActionTests
    {
        // Commits as the example host does. Mono lower-cases parameter values.
        private static void Commit(params string[] args)
        {
            CustomAction action = new CustomAction();
            action.Context = new InstallContext(null, args);
            action.Commit(new Hashtable());
        }

        [Fact]
        public void CommitMakesOnlyFoldersWithDesktopIniUnderListedProjectsReadOnly()
        {
            Directory.SetCurrentDirectory(Path.GetTempPath());
            // A fresh name for each run keeps the tree apart from folders left by earlier runs.
            string sRoot = "ca" + Guid.NewGuid().ToString("N");
            foreach (string s in new[] { "a", "b/sub/deep", "b/plain", "unlisted" })
            {
                Directory.CreateDirectory(Path.Combine(sRoot, s));
            }
            foreach (string s in new[] { "a", "b/sub/deep", "unlisted" })
            {
                File.WriteAllText(Path.Combine(sRoot, s, "desktop.ini"), "");
            }

            // "missing" names a project with no folder, and the expected results show it is passed
            // over.
            Commit("root=" + sRoot, "projects=a:missing:b");

            foreach (string s in new[] { "a", "b", "b/sub", "b/sub/deep", "b/plain", "unlisted" })
            {
                bool bReadOnly = (File.GetAttributes(Path.Combine(sRoot, s)) & FileAttributes.ReadOnly) != 0;
                // Only "a" and "b/sub/deep" are expected read-only: "b" and "b/plain" have no
                // desktop.ini, and "unlisted" has one but is not in the project list.
                Assert.True(bReadOnly == (s == "a" || s == "b/sub/deep"), s);
            }
        }

        [Fact]
        public void CommitWithoutProjectsOnlyLogs()
        {
            Assert.Null(Record.Exception(() => Commit("root=.")));
        }
    }
}
