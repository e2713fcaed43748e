using UnityEngine;

/// <summary>
/// Supplies the direction Mover pushes its body in.
/// </summary>
public interface IMoverController
{
	Vector2 GetMovementDirection();
}
