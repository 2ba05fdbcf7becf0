/*=============================================================================

    Stand-in for AgilentCallableVEELib, the interop assembly of the VEE host's
    callable COM server. The host itself (an engine that runs VEE programs) is
    not rebuilt: this is a plain stand-in with only the members this project
    calls.

    A "program" is a text file naming its user functions, one a line (blank
    lines and lines starting with '#' are skipped). Libraries.Load resolves a
    relative path against the current directory, as the host does, and fails
    with the host's "file not found" error (HRESULT 0x80040200 + 700) when the
    file is missing. The call server keeps its window settings in memory; Path
    is the folder of the program last loaded. Data containers are in
    VeeDataContainer.cs.

=============================================================================*/
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace AgilentCallableVEELib
{
	public interface CallServer
	{
		Libraries Libraries { get; }
		VeeDataContainer CreateVeeDataContainer();
		bool Debug { get; set; }
		int Height { get; set; }
		int Left { get; set; }
		int Top { get; set; }
		int Width { get; set; }
		string Path { get; }
		string InstallDir { get; }
		string Version { get; }
		string IOConfigPath { get; }
	}

	public class CallServerClass : CallServer
	{
		private readonly Libraries m_libraries;

		public CallServerClass()
		{
			m_libraries = new Libraries(this);
		}

		public Libraries Libraries { get { return m_libraries; } }
		public VeeDataContainer CreateVeeDataContainer() { return new VeeDataContainer(); }
		public bool Debug { get; set; }
		public int Height { get; set; } = 600;
		public int Left { get; set; }
		public int Top { get; set; }
		public int Width { get; set; } = 800;
		public string Path { get; internal set; } = "";
		public string InstallDir { get { return System.IO.Path.GetDirectoryName(typeof(CallServerClass).Assembly.Location); } }
		public string Version { get { return typeof(CallServerClass).Assembly.GetName().Version.ToString(); } }
		public string IOConfigPath { get { return System.IO.Path.Combine(InstallDir, "vee.io"); } }

		// The host's errors: HRESULTs of facility 4 from 0x80040200 up, plus the error number.
		internal const int FileNotFound = 700;
		internal const int WrongType = 1;     // stand-in's own: the container holds another type or shape
		internal const int BadArgument = 2;   // stand-in's own: a dimension, size or enum entry that doesn't fit

		internal static COMException Error(int number, string message)
		{
			return new COMException(message, unchecked((int)0x80040200) + number);
		}
	}

	public class Libraries
	{
		private readonly CallServerClass m_server;

		internal Libraries(CallServerClass server)
		{
			m_server = server;
		}

		public Library Load(string path)
		{
			string fullPath = System.IO.Path.GetFullPath(path);
			if (!File.Exists(fullPath))
				throw CallServerClass.Error(CallServerClass.FileNotFound, "File not found: " + fullPath);

			List<UserFunction> functions = new List<UserFunction>();
			foreach (string line in File.ReadAllLines(fullPath))
			{
				string name = line.Trim();
				if (name.Length > 0 && !name.StartsWith("#"))
					functions.Add(new UserFunction(name));
			}
			m_server.Path = System.IO.Path.GetDirectoryName(fullPath);
			return new Library(fullPath, new UserFunctions(functions));
		}
	}

	public class Library
	{
		internal Library(string path, UserFunctions userFunctions)
		{
			Path = path;
			UserFunctions = userFunctions;
		}

		public string Path { get; private set; }
		public string Name { get { return System.IO.Path.GetFileNameWithoutExtension(Path); } }
		public UserFunctions UserFunctions { get; private set; }
	}

	public class UserFunctions
	{
		private readonly List<UserFunction> m_functions;

		internal UserFunctions(List<UserFunction> functions)
		{
			m_functions = functions;
		}

		public int Count { get { return m_functions.Count; } }

		/// <summary>By position (from 0) or by name.</summary>
		public UserFunction Item(object index)
		{
			string name = index as string;
			UserFunction function = name == null
				? (Convert.ToInt32(index) >= 0 && Convert.ToInt32(index) < Count ? m_functions[Convert.ToInt32(index)] : null)
				: m_functions.Find(f => f.Name == name);
			if (function == null)
				throw CallServerClass.Error(CallServerClass.BadArgument, "No user function " + index);
			return function;
		}
	}

	public class UserFunction
	{
		internal UserFunction(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}
}
