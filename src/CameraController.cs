/*
 * Makes the camera follow a tracked object with a spring-like lag while keeping its view inside
 * the ground tilemap's bounds, which are read once in Start. Track sets the target, and ForceSnap
 * jumps straight to the player.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class CameraController : SingletonBehavior<CameraController>
{
    public float SpringStrength = 4;
    public float RotationStrength = 360;
    public Tilemap m_groundTiles;
    private Bounds m_worldBounds;
    private Camera m_camera;

    private GameObject m_tracked;

    protected override void Awake()
    {
        base.Awake();
        m_camera = GetComponent<Camera>();
    }

    protected override void Start()
    {
        base.Start();
        m_worldBounds = m_groundTiles.localBounds;
    }

    protected override void Update()
    {
        base.Update();

        if (m_tracked == null)
        {
            return;
        }

        // Using a Vector2 offset keeps the camera's own z. Each frame closes deltaTime ×
        // SpringStrength of the gap, about 6.4% at 60 fps with strength 4.
        Vector2 toTarget = m_tracked.transform.position - transform.position;
        Vector3 newPos = transform.position + (Vector3)toTarget * Time.deltaTime * SpringStrength;

        float halfWidth = m_camera.orthographicSize * m_camera.aspect;
        float halfHeight = m_camera.orthographicSize;
        // Keeps the centre half a view in from each edge; with orthographicSize 5 and a 16:9
        // aspect that is about 8.9 units horizontally and 5 vertically.
        Vector2 posMin = (Vector2)m_worldBounds.min + new Vector2(halfWidth, halfHeight);
        Vector2 posMax = (Vector2)m_worldBounds.max - new Vector2(halfWidth, halfHeight);

        newPos.x = Mathf.Clamp(newPos.x, posMin.x, posMax.x);
        newPos.y = Mathf.Clamp(newPos.y, posMin.y, posMax.y);

        transform.position = newPos;
    }

    public void Track(GameObject go)
    {
        m_tracked = go;
    }

    public void ForceSnap()
    {
        Vector3 pos = Player.Instance.transform.position;
        // Keeps the camera's depth; no bounds clamp is applied at this point.
        pos.z = transform.position.z;
        transform.position = pos;
    }
}
