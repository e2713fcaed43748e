using UnityEngine;

public class PlayerSmogListener : PeriodicBehavior
{
    public float DPS = 5;
    public GameObject Warning;

    protected override void Start()
    {
        base.Start();
        // The warning shows only while inside a smog trigger.
        Warning.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<SmogController>())
        {
            Warning.SetActive(true);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<SmogController>())
        {
            // Per-second damage scaled by frame time. DPS 5 drains 100 health in 20 seconds.
            Player.Instance.CurrentHealth -= DPS * Time.deltaTime;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<SmogController>())
        {
            Warning.SetActive(false);
        }
    }
}
