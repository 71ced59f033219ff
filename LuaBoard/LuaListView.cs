using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LuaBoard
{
    /// <summary>
    /// The entries: the folder "Items" beside the program is the root, each folder in it an
    /// entry, listed in the form's ListView, with a tree node for each folder entry.
    /// </summary>
    public static class LuaListView
    {
        public const string RootFolder = "Items";

        public static LuaBoard MainForm;
        public static TabControl _MainTabs;
        public static TreeNode rootnode;
        public static TreeNode NowNode;

        private static ListView listView;

        /// <summary>
        /// Makes the root entry for the folder "Items" beside the program, creating the folder
        /// when it is missing, and puts its node into the tree.
        /// </summary>
        public static void setup(LuaBoard form, ListView list, TreeView treeView)
        {
            MainForm = form;
            listView = list;
            DirectoryInfo root = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootFolder));

            rootnode = new TreeNode(RootFolder);
            LuaItem lp = new LuaItem(RootFolder, root, null, rootnode, true);
            lp.sublp = new List<LuaItem>();
            lp.ImageIndex = 1;
            rootnode.Tag = lp;
            treeView.Nodes.Clear();
            treeView.Nodes.Add(rootnode);
            NowNode = rootnode;
        }

        /// <summary>
        /// Lists a folder's entries into entry.sublp, with ".." first below the root, and adds a
        /// tree node for each folder entry; the folder entries' own entries are listed too, one
        /// level down.
        /// </summary>
        public static void LoadRootLoopDir(DirectoryInfo dir, TreeNode node, LuaItem entry, int depth)
        {
            if (node.Parent != null)
            {
                LuaItem up = new LuaItem("..", dir, entry, null, true);
                up.UpTreeNode = node.Parent;
                up.ImageIndex = 0;
                entry.sublp.Add(up);
            }

            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                if (File.Exists(Path.Combine(sub.FullName, "setting.lua")))
                {
                    LuaItem lp = CreateLuaItem(sub, entry, true);
                    AddImageList(lp);
                    entry.sublp.Add(lp);
                    continue;
                }

                LuaItem folder = CreateLuaItem(sub, entry, null);
                folder.UpTreeNode = node;
                TreeNode tn = new TreeNode(sub.Name);
                tn.Tag = folder;
                folder.tn = tn;
                folder.sublp = new List<LuaItem>();
                entry.sublp.Add(folder);
                node.Nodes.Add(tn);
                if (depth < 1)
                    LoadRootLoopDir(sub, tn, folder, depth + 1);
            }
        }

        /// <summary>
        /// The tree node for a "/"-joined path of node texts from the root, e.g. "Items/Games";
        /// null when there is none.
        /// </summary>
        public static TreeNode GetTreeNode(string path)
        {
            string[] names = path.Split('/');
            if (names[0] != rootnode.Text)
                return null;
            TreeNode node = rootnode;
            for (int i = 1; i < names.Length && node != null; i++)
            {
                TreeNode next = null;
                foreach (TreeNode child in node.Nodes)
                {
                    if (child.Text == names[i])
                    {
                        next = child;
                        break;
                    }
                }
                node = next;
            }
            return node;
        }

        /// <summary>
        /// A new entry for the folder dir in parent. true: an entry that starts a program, false:
        /// a form entry; both run their folder's scripts. null: a folder entry without scripts,
        /// which the caller completes with its node and list.
        /// </summary>
        public static LuaItem CreateLuaItem(DirectoryInfo dir, LuaItem parent, bool? program)
        {
            LuaItem lp = new LuaItem(dir.Name, dir, parent, null, program == null);
            if (program == null)
                lp.ImageIndex = 1;
            return lp;
        }

        /// <summary>
        /// Puts the entry's icon into both image lists under the key RelatedFile; an entry with
        /// no icon to be had adds nothing.
        /// </summary>
        public static void AddImageList(LuaItem entry)
        {
            string key = entry.RelatedFile;
            if (key == null || listView.LargeImageList.Images.ContainsKey(key))
                return;
            Icon icon;
            try
            {
                icon = Icon.ExtractAssociatedIcon(entry.IconFile);
            }
            catch (Exception)
            {
                return;
            }
            if (icon == null)
                return;
            listView.LargeImageList.Images.Add(key, icon);
            listView.SmallImageList.Images.Add(key, icon);
        }
    }
}
