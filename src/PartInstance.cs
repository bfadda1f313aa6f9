/*
 * One owned copy of a catalogue part: its part id and how dirty and how flipped that copy is.
 */
public class PartInstance
{
	private string m_partId;
	private float m_filth;
	private bool m_flipped;

	public PartInstance(string partId)
	{
		m_partId = partId;
	}

	public PartDesc GetPart()
	{
		return PartsDatabase.GetDesc(m_partId, null);
	}

	public string GetPartId()
	{
		return m_partId;
	}

	public float GetFilth()
	{
		return m_filth;
	}

	public void SetFilth(float filth)
	{
		m_filth = filth;
	}

	public void SetFlipped(bool flipped)
	{
		m_flipped = flipped;
	}
}
