/*
 * Fades a canvas group in or out over a chosen time and raises OnFadeFinished when the fade ends.
 * The canvas group is fetched or added on Awake.
 */
using UnityEngine;

public class Fader : SingletonBehavior<Fader>
{
    public event System.Action OnFadeFinished;

    private float m_timer;
    private float m_duration = 1;
    private bool m_directionOut;

    private CanvasGroup m_canvasGroup;
    
    protected override void Awake()
    {
        base.Awake();
        m_canvasGroup = gameObject.GetOrAddComponent<CanvasGroup>();
    }

    protected override void Update()
    {
        base.Update();

        if (m_timer > 0)
        {
            m_timer -= Time.deltaTime;
            // Remaining fraction of the fade. With duration 2 and 0.5 s left, a is 0.25, so a fade
            // out shows alpha 0.75 and a fade in shows 0.25.
            float a = Mathf.Clamp01(m_timer / m_duration);
            if (m_directionOut)
            {
                a = 1.0f - a;
            }
            m_canvasGroup.alpha = a;

            // Raised only in the frame the timer reaches zero; calling FadeOut or FadeIn before
            // then restarts the timer instead.
            if(m_timer <= 0 && OnFadeFinished != null)
            {
                OnFadeFinished();
            }
        }
    }

    public void FadeOut(float duration)
    {
        m_duration = duration;
        m_timer = duration;
        m_directionOut = true;
    }

    public void FadeIn(float duration)
    {
        m_duration = duration;
        m_timer = duration;
        m_directionOut = false;
    }
}
