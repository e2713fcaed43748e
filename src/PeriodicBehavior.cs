using UnityEngine;

/// <summary>
/// Base of the game's behaviours: the engine messages are virtual, so subclasses override them and
/// call base.
/// </summary>
public class PeriodicBehavior : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnEnable()
	{
	}

	protected virtual void OnDisable()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
