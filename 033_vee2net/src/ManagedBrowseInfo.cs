/*
 * Remotable entry, with a lease that never expires, that describes one browsed member by name, by
 * kind and by a GCHandle pointer to its MemberInfo.
 */
using System;

public class ManagedBrowseInfo : MarshalByRefObject
{
	public override object InitializeLifetimeService()
	{
		return null;
	}

	/* Public Properties */
	private string m_name;
	public string Name
	{
		get
		{
			return m_name;
		}
		set
		{
			m_name = value;
		}
	}

	private IntPtr m_memberInfo;
	public IntPtr MemberInfo
	{
		get
		{
			return m_memberInfo;
		}
		set
		{
			// The object owns the handle it holds: assigning a new pointer frees the previous one,
			// and assigning IntPtr.Zero simply releases it.
			IntPtr zero = new IntPtr(0);
			if (m_memberInfo != zero)
			{
				System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)m_memberInfo;
				handle.Free();
			}
			m_memberInfo = value;
		}
	}
	
	private int m_kind;
	public int MemberKind
	{
		get
		{
			return m_kind;
		}
		set
		{
			m_kind = value;
		}
	}
}
