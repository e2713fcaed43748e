/*
 * Shows a prompt sprite while the player is between two trigger zones. The prompt is hidden on
 * Awake and shown when anything with a Player in its parents enters the start trigger. When the
 * player enters the end trigger, the prompt is hidden and this component removes itself.
 */
using UnityEngine;

public class AttackTutorial : PeriodicBehavior
{
    public TriggerListener StartTrigger;
    public TriggerListener EndTrigger;
    public SpriteRenderer Prompt;

    protected override void Awake()
    {
        base.Awake();
        Prompt.enabled = false;
        StartTrigger.OnTriggerEnter += OnStartTut;
        EndTrigger.OnTriggerEnter += OnEndTut;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Unsubscribes so the trigger listeners no longer call into a destroyed component.
        StartTrigger.OnTriggerEnter -= OnStartTut;
        EndTrigger.OnTriggerEnter -= OnEndTut;
    }

    void OnStartTut(Collider2D obj)
    {
        if(obj.gameObject.GetComponentInParent<Player>())
        {
            Prompt.enabled = true;
        }
    }

    void OnEndTut(Collider2D obj)
    {
        if (obj.gameObject.GetComponentInParent<Player>())
        {
            Prompt.enabled = false;
            Destroy(this);
        }
    }
}
