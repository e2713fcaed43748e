/// <summary>
/// Instance is this object from its Awake until its OnDestroy.
/// </summary>
public class SingletonBehavior<T> : PeriodicBehavior where T : SingletonBehavior<T>
{
	public static T Instance { get; private set; }

	protected override void Awake()
	{
		base.Awake();
		Instance = (T)this;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (Instance == this)
		{
			Instance = null;
		}
	}
}
