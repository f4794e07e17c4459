/*
 * Once installation commits, this marks every folder that holds a desktop.ini under each listed
 * project folder as read-only, so Windows shows its custom icon. Commit drives SetProjectIcons,
 * which runs the recursive MakeSpecialFolders on each project.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;

namespace JalviRel.InstallerCA
{
    [RunInstaller(true)]
    public class CustomAction : Installer
    {
        private IContainer components;

        public CustomAction()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        public override void Commit(IDictionary savedState)
        {
            // The base commit runs first; icon errors below are only logged, so they never fail
            // the commit.
            base.Commit(savedState);

            try
            {
                SetProjectIcons();
            }
            catch (Exception ex)
            {
                Context.LogMessage(ex.Message);
            }
        }

        private void SetProjectIcons()
        {
            string sPath = Context.Parameters["root"];
            // For example, "A:B" under root C:\X yields C:\X\A and C:\X\B; a missing parameter
            // throws here and is logged by Commit.
            string[] sProjects = Context.Parameters["projects"].Split(":".ToCharArray());
            foreach(string s in sProjects)
            {
                string sProject = Path.Combine(sPath, s);
                MakeSpecialFolders(sProject);
            }
        }

        private void MakeSpecialFolders(string sPath)
        {
            try
            {
                string sIniPath = Path.Combine(sPath, "desktop.ini");

                if(File.Exists(sIniPath))
                {
                    // This replaces the whole attribute set, leaving ReadOnly alone.
                    File.SetAttributes(sPath, FileAttributes.ReadOnly);
                }

                foreach(string s in Directory.GetDirectories(sPath))
                {
                    MakeSpecialFolders(s);
                }
            }
            catch(Exception ex)
            {
                // An error stops only this folder's branch; its sibling folders are still visited.
                Context.LogMessage(ex.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
