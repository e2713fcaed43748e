/*
 * Pushes the rigidbody every frame along the direction given by an IMoverController on the same
 * object, scaled by MovementForce and frame time. A missing controller is logged on Awake.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    public float MovementForce = 100;
    private IMoverController m_moverController;
    private Rigidbody2D m_rigidBody;
    
    void Awake()
    {
        m_moverController = GetComponent<IMoverController>();
        if(m_moverController == null)
        {
            Debug.LogError(string.Format("Mover '{0}' has no IMoverController.", name), this);
        }

        m_rigidBody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        Vector2 dir = m_moverController.GetMovementDirection();
        m_rigidBody.AddForce(dir * Time.deltaTime * MovementForce, ForceMode2D.Force);
    }
}
