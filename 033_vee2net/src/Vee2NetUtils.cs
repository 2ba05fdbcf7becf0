/*
 * Copies an assembly file into a directory and removes it again. File-system errors are kept from
 * callers unless a caller asks for them.
 */
using System;
using System.IO;

public class Vee2NetUtils : MarshalByRefObject
{
	/// <summary>
	/// Copies with IO errors swallowed (a failed copy returns 0); the destination path is discarded.
	/// </summary>
	public static int CopyAssemblyToDirectory(string destDir, string assemblySrcPath)
	{
		string assemblyDestPath = null;
		return CopyAssemblyToDirectory(destDir, assemblySrcPath, 1, ref assemblyDestPath);
	}

	/// <summary>
	/// Returns 1 when the destination already matches or the copy succeeds. Returns 0 when the
	/// source file does not exist, or in catching mode when an IOException occurs. Other
	/// exceptions, and all copy errors when catchIOException is 0, reach the caller.
	/// assemblyDestPath is set to the target path before any check.
	/// </summary>
	public static int CopyAssemblyToDirectory (string destDir, string assemblySrcPath, int catchIOException, ref string assemblyDestPath)
	{
		string fileName = Path.GetFileName(assemblySrcPath);
		
		assemblyDestPath = Path.Combine(destDir, fileName);
		FileInfo sourceFileInfo = new FileInfo(assemblySrcPath);
		FileInfo DestFileInfo = new FileInfo(assemblyDestPath);
		
		if (sourceFileInfo.Exists && DestFileInfo.Exists)
		{
			DateTime TSource = sourceFileInfo.LastWriteTime;
			DateTime TDest = DestFileInfo.LastWriteTime;
			
			// Equal last-write time and equal length count as the same file, so the copy is
			// skipped. A source copied onto itself always lands here and returns 1.
			if (DateTime.Equals(TSource, TDest) && sourceFileInfo.Length == DestFileInfo.Length)
			{
				return 1;
			}
		}

		if (String.Compare (assemblyDestPath, assemblySrcPath, true) != 0 && File.Exists (assemblySrcPath))
		{
			if (catchIOException != 0)
			{
				try
				{
					File.Copy (assemblySrcPath, assemblyDestPath, true);
					try
					{
						DestFileInfo = new FileInfo (assemblyDestPath);
						// Clears a read-only flag carried over from the source, so a later
						// overwrite or delete of the copy is not refused. Failures here are
						// ignored.
						DestFileInfo.Attributes &= ~FileAttributes.ReadOnly;
					}
					catch(Exception)
					{
					}
				}
		                catch (IOException)
		                {
					return 0;
		                }
			}
			else
			{
				File.Copy (assemblySrcPath, assemblyDestPath, true);
			}
			
			return 1;
		}

		return 0;
	}
	
	public static void RemoveAssemblyFromDirectory (string destDir, string assemblyPath)
	{
		string fileName = Path.GetFileName(assemblyPath);
		string destPath = Path.Combine(destDir, fileName);

		try
		{
			// Every exception is swallowed, and File.Delete does not treat a missing file as an
			// error.
			File.Delete(destPath);
		}
		catch(IOException)
		{
		}
		catch(Exception)
		{
		}
	}
}
