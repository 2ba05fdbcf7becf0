/*
 * Hands out strings from this namespace's Res resources through one loader, built on first use,
 * and optionally fills their format placeholders.
 */
using System;
using System.Globalization;
using System.Resources;

namespace Agilent.TMFramework.InstrumentIO.Configuration
{
	/// <summary>
	/// Loads localized strings from this assembly's resources, base name
	/// Agilent.TMFramework.InstrumentIO.Configuration.Res.
	/// </summary>
	internal sealed class SR
	{
		private ResourceManager m_rm;
		private static SR s_loader;

		private SR()
		{
			Type thisType = this.GetType();
			string resourceName = thisType.Namespace + ".Res";
			this.m_rm = new ResourceManager(resourceName, thisType.Module.Assembly);
		}

		private static SR GetLoader()
		{
			if(s_loader == null)
			{
				lock(typeof(SR))
				{
					// Checking again under the lock keeps two threads that both saw null from
					// building two loaders.
					if(s_loader == null)
						s_loader = new SR();
				}
			}
			return s_loader;
		}

		public static string GetString(string name)
		{
			return GetLoader().m_rm.GetString(name, (CultureInfo)null);
		}

		public static string GetString(string name, params object[] args)
		{
			string text = GetString(name);
			// A missing name gives null, and without arguments the text comes back as stored,
			// braces and all.
			if(text == null || args == null || args.Length == 0)
				return text;
			return string.Format(text, args);
		}
	}
}
