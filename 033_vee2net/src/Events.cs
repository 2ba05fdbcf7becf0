/*
 * Delegate types for property value events, for progress reports carried in ShowProgressArgs, and
 * for searching a tree node collection for text.
 */
using System;
using System.Windows.Forms;

[Serializable]
public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

[Serializable]
public delegate void ShowProgressHandler(object sener, ShowProgressArgs e);

[Serializable]
public delegate void FindDelegate(TreeNodeCollection nodes, String findText) ;
