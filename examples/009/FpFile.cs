using System;
using System.Collections;
using System.IO;
using Agilent.TMFramework.InstrumentDriverInterop.Design.InternalUtils;

namespace Examples
{
	// One control of a function panel: Type is 1 input, 2 output, 3 ring, 6 return value;
	// Position is the 0-based parameter it stands for (-1 for the return value); a ring lists
	// label, value, label, value...
	public class FpControl
	{
		public int Type, Position;
		public string Label, Help;
		public string[] Ring;
		public FpControl(int type, int position, string label, params string[] ring)
		{
			Type = type; Position = position; Label = label; Ring = ring; Help = label + " help.";
		}
	}

	public class FpPanel
	{
		public string Function, Help;
		public FpControl[] Controls;
		public FpPanel(string function, params FpControl[] controls)
		{
			Function = function; Controls = controls; Help = "Calls " + function + ".";
		}
	}

	// Writes a function panel (.fp) file in the binary, big-endian revision 5 layout that part 010's
	// VppFpParser reads: header, function tree (a root and one window per panel), window records,
	// then each panel's help texts and control list.
	public static class FpFile
	{
		public static void Write(string path, string prefix, string treeName, FpPanel[] panels)
		{
			using (FileStream fs = new FileStream(path, FileMode.Create))
			{
				BigEndianBinaryWriter w = new BigEndianBinaryWriter(fs);
				w.Write(VppFpData.FpFileMagicNumber);
				w.Write(VppFpData.FpFunctionTreeMajorRev5);
				w.Write(0);                         // numChars
				long nodeOffsetAt = fs.Position;
				w.Write(0);                         // function tree node offset, patched below
				w.Write(panels.Length + 1);         // root + one window per panel
				long winInfoOffsetAt = fs.Position;
				w.Write(0);                         // window info offset, patched below
				w.Write(0);                         // window info size
				w.Write(0);                         // user data type offset
				w.Write(0);                         // number of user data types
				w.Write(0);                         // auto-load list offset
				w.Write(new byte[24]);
				w.Write((short)VppFpData.FpFunctionTreeMinorRev5);
				w.Write(new byte[6]);
				w.WriteStringPlusZeros(prefix, VppFpData.MaxInstrumentPrefixLength5 + 1);
				w.WriteStringPlusZeros(treeName, VppFpData.MaxFunctionTreeNameLength + 1);
				w.Write(new byte[3]);
				w.WriteStringPlusZeros("", VppFpData.MaxQualifierLength + 1);

				Patch(w, nodeOffsetAt);
				WriteNode(w, VppFpNodeType.FuntreeRoot, 0, treeName);
				foreach (FpPanel p in panels)
					WriteNode(w, VppFpNodeType.FunctionPanelWindow, 1, p.Function);

				Patch(w, winInfoOffsetAt);
				ArrayList offsetsAt = new ArrayList();
				foreach (FpPanel p in panels)
				{
					w.Write(new byte[8]);           // window position
					w.Write((short)1);              // one panel
					w.Write(new byte[2]);
					offsetsAt.Add(fs.Position);
					w.Write(0);                     // help offset, patched below
					w.Write(0);                     // control list offset, patched below
					w.Write(new byte[8]);
					w.Write((short)p.Controls.Length);
					w.Write((short)0);              // base index
					w.Write((short)0); w.Write((short)0); w.Write((short)200); w.Write((short)400);
					w.Write(new byte[4]);
					w.Write((byte)0); w.Write((byte)0); w.Write(new byte[2]);
					w.WriteStringPlusZeros(p.Function, VppFpData.MaxFunctionNameLength5 + 1);
					w.WriteStringPlusZeros("", VppFpData.MaxQualifierLength + 1);
				}

				for (int i = 0; i < panels.Length; i++)
				{
					FpPanel p = panels[i];
					long at = (long)offsetsAt[i];
					Patch(w, at);
					WriteHelp(w, p.Help);
					int[] helpOffsets = new int[p.Controls.Length];
					for (int c = 0; c < p.Controls.Length; c++)
					{
						helpOffsets[c] = (int)fs.Position;
						WriteHelp(w, p.Controls[c].Help);
					}
					Patch(w, at + 4);
					for (int c = 0; c < p.Controls.Length; c++)
					{
						FpControl ctl = p.Controls[c];
						w.Write(helpOffsets[c]);
						w.Write((short)(20 + 40 * c)); w.Write((short)20);
						w.Write((short)ctl.Position);
						w.Write((short)0);          // data type: integer (a predefined type)
						w.Write((byte)ctl.Type); w.Write((byte)0);
						w.Write((short)100);
						w.Write(new byte[4]);
						w.WriteStringPlusZeros(ctl.Label, VppFpData.MaxControlLabelLength + 1);
					}
					foreach (FpControl ctl in p.Controls)
						WriteControlData(w, ctl);
				}
				w.Flush();
			}
		}

		private static void WriteNode(BigEndianBinaryWriter w, VppFpNodeType type, int level, string name)
		{
			w.Write((byte)type); w.Write((byte)level); w.Write(new byte[2]);
			w.Write(0);                             // no help
			w.WriteStringPlusZeros(name, VppFpData.MaxNodeNameLength5 + 1);
		}

		private static void WriteHelp(BigEndianBinaryWriter w, string text)
		{
			w.Write(text.Length); w.Write(new byte[4]);
			w.WriteStringPlusZeros(text, text.Length);
		}

		private static void WriteControlData(BigEndianBinaryWriter w, FpControl ctl)
		{
			switch (ctl.Type)
			{
				case 1:                             // input: default text
					w.Write(0);
					break;
				case 2:                             // output and return value: 8 bytes of value, format
				case 6:
					w.Write(8); w.Write(new byte[4]); w.Write((byte)0); w.Write(new byte[3]);
					break;
				case 3:                             // ring: label/value pairs
					string pairs = string.Join("\0", ctl.Ring) + "\0";
					w.Write(new byte[4]); w.Write(0); w.Write(ctl.Ring.Length / 2); w.Write(pairs.Length);
					w.WriteStringPlusZeros(pairs, pairs.Length);
					break;
			}
		}

		// Writes the current position at 'at' and returns there.
		private static void Patch(BigEndianBinaryWriter w, long at)
		{
			long here = w.BaseStream.Position;
			w.BaseStream.Position = at;
			w.Write((int)here);
			w.BaseStream.Position = here;
		}

		// The panels of simdmm.h: one per function, a control per parameter plus the return value.
		public static FpPanel[] SimDmmPanels(bool withClose)
		{
			ArrayList list = new ArrayList();
			list.Add(new FpPanel("simdmm_init", In(0, "Resource Name"), In(1, "ID Query"), In(2, "Reset Device"), Out(3, "Instrument Handle"), Ret()));
			if (withClose)
				list.Add(new FpPanel("simdmm_close", In(0, "Instrument Handle"), Ret()));
			list.Add(new FpPanel("simdmm_reset", In(0, "Instrument Handle"), Ret()));
			list.Add(new FpPanel("simdmm_self_test", In(0, "Instrument Handle"), Out(1, "Self Test Result"), Out(2, "Self Test Message"), Ret()));
			list.Add(new FpPanel("simdmm_revision_query", In(0, "Instrument Handle"), Out(1, "Driver Revision"), Out(2, "Instrument Revision"), Ret()));
			list.Add(new FpPanel("simdmm_error_query", In(0, "Instrument Handle"), Out(1, "Error Code"), Out(2, "Error Message"), Ret()));
			list.Add(new FpPanel("simdmm_error_message", In(0, "Instrument Handle"), In(1, "Status Code"), Out(2, "Message"), Ret()));
			list.Add(new FpPanel("simdmm_ConfigureMeasurement", In(0, "Instrument Handle"),
				new FpControl(3, 1, "Function", "DC Volts", "SIMDMM_VAL_DC_VOLTS", "AC Volts", "SIMDMM_VAL_AC_VOLTS", "Ohms", "SIMDMM_VAL_OHMS"),
				In(2, "Range"), Ret()));
			list.Add(new FpPanel("simdmm_Read", In(0, "Instrument Handle"), In(1, "Max Time"), Out(2, "Reading"), Ret()));
			list.Add(new FpPanel("simdmm_GetAttributeViInt32", In(0, "Instrument Handle"), In(1, "Channel Name"), In(2, "Attribute ID"), Out(3, "Attribute Value"), Ret()));
			list.Add(new FpPanel("simdmm_SetAttributeViInt32", In(0, "Instrument Handle"), In(1, "Channel Name"), In(2, "Attribute ID"), In(3, "Attribute Value"), Ret()));
			return (FpPanel[])list.ToArray(typeof(FpPanel));
		}

		private static FpControl In(int pos, string label) { return new FpControl(1, pos, label); }
		private static FpControl Out(int pos, string label) { return new FpControl(2, pos, label); }
		private static FpControl Ret() { return new FpControl(6, -1, "Status"); }
	}
}
