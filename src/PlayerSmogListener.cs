/*
 * Tracks whether the player is inside smog. Entering a smog trigger shows the warning, each frame
 * inside costs health at DPS per second, and the warning hides once every overlapping smog trigger
 * has been left.
 */
using UnityEngine;

public class PlayerSmogListener : PeriodicBehavior
{
    public float DPS = 5;
    public GameObject Warning;

    // Smog triggers the player is inside, so leaving one of two overlapping triggers keeps the warning.
    private int m_smogTriggers = 0;

    protected override void Start()
    {
        base.Start();
        Warning.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<SmogController>())
        {
            m_smogTriggers++;
            Warning.SetActive(true);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<SmogController>())
        {
            // Runs once per overlapping trigger, so two smog zones at DPS 5 drain 10 health per
            // second.
            Player.Instance.CurrentHealth -= DPS * Time.deltaTime;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<SmogController>())
        {
            Warning.SetActive(--m_smogTriggers > 0);
        }
    }
}
