/// <summary>
/// The smog trigger; it stops once no CriticalWorldJoint is left unbroken.
/// </summary>
public class SmogController : SingletonBehavior<SmogController>
{
	public void CheckStop()
	{
		if (!CriticalWorldJoint.Instances.Exists(joint => !joint.IsBroken))
		{
			gameObject.SetActive(false);
		}
	}
}
