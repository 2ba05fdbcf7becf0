/*
 * Progress data holding a maximum, a current position and the TypeNode being processed, plus
 * Cancel and Done flags that start false and that either side of the event can set.
 */
using System;

public class ShowProgressArgs : EventArgs 
{
	int			m_max;
	int			m_current;
	TypeNode	m_node;
	bool		m_cancel;
	bool		m_done;

	/// <summary>
	/// Only the counts and the node are taken here; Cancel and Done keep their default false until
	/// assigned.
	/// </summary>
	public ShowProgressArgs(int max, int current, TypeNode node) 
	{
		m_max = max;
		m_current = current;
		m_node = node;
	}

	public int Current {
		get { return m_current; }
		set { m_current = value; }
	}

	public int Max {
		get { return m_max; }
		set { m_max = value; }
	}

	public TypeNode Node {
		get { return m_node; }
		set { m_node = value; }
	}

	public bool Cancel {
		get { return m_cancel; }
		set { m_cancel = value; }
	}

	public bool Done {
		get { return m_done; }
		set { m_done = value; }
	}
}
