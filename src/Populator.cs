using UnityEngine;

/// <summary>
/// Reuses this object's children as copies: each pass hands them out in order, cloning the first
/// child when there are too few, and deactivates those it did not use.
/// </summary>
public class Populator : PeriodicBehavior
{
	private int m_usedCount;

	protected void BeginPopulate()
	{
		m_usedCount = 0;
	}

	protected T ActivateOrClone<T>() where T : Component
	{
		if (m_usedCount >= transform.childCount)
		{
			Instantiate(transform.GetChild(0).gameObject, transform);
		}
		var child = transform.GetChild(m_usedCount++).gameObject;
		child.SetActive(true);
		return child.GetComponent<T>();
	}

	protected void FinishPopulate()
	{
		for (int i = m_usedCount; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
	}
}
