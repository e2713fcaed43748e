/*
 * Each frame, copies chosen color channels from a source to this object's own renderer, in edit
 * mode as well as play mode. The source is m_target if set, otherwise m_targetUI. The destination
 * is a sprite, mesh or UI renderer cached in Start. SetColor keeps any channel whose flag is off.
 */
using UnityEngine;

// Mirror Color from another Renderer component
[ExecuteInEditMode]
public class MirrorColor : PeriodicBehavior
{
	[SerializeField]
	private Renderer m_target;

	[SerializeField]
	private CanvasRenderer m_targetUI;

	private Renderer m_renderer;

	private CanvasRenderer m_rendererUI;

	[SerializeField]
	private bool m_R = true;

	[SerializeField]
	private bool m_G = true;

	[SerializeField]
	private bool m_B = true;

	[SerializeField]
	private bool m_A = true;

	protected override void Start()
	{
		base.Start();

		// Fetched once, so a renderer added after Start is never written to.
		m_renderer = GetComponent<Renderer>();
		m_rendererUI = GetComponent<CanvasRenderer>();
	}

	protected override void Update()
	{
		base.Update();

		Color? targetColor = null;
		if (m_target)
		{
			// A line renderer supplies its start color, not its material color.
			LineRenderer line = m_target as LineRenderer;
			if (line)
			{
				targetColor = line.startColor;
			}
			else
			{
				targetColor = m_target.sharedMaterial.color;
			}
		}
		else if (m_targetUI)
		{
			targetColor = m_targetUI.GetColor();
		}

		if (targetColor.HasValue)
		{
			SpriteRenderer sprite = m_renderer as SpriteRenderer;
			if (sprite)
			{
				sprite.color = SetColor(sprite.color, targetColor.Value);
			}
			else if (m_renderer)
			{
				// Writing through material gives this object its own copy, leaving other users of
				// the shared material unchanged.
				m_renderer.material.color = SetColor(m_renderer.material.color, targetColor.Value);
			}
			else if (m_rendererUI)
			{
				var color = m_rendererUI.GetColor();
				// Skips SetColor when the UI color already matches the source.
				if (color != targetColor.Value)
				{
					m_rendererUI.SetColor(SetColor(color, targetColor.Value));
				}
			}
		}
	}

	/// <summary>
	/// With only m_A off, current (1,1,1,0.5) and target (0,0,0,1) give (0,0,0,0.5).
	/// </summary>
	private Color SetColor(Color currentColor, Color targetColor)
	{
		if (m_R)
		{
			currentColor.r = targetColor.r;
		}
		if (m_G)
		{
			currentColor.g = targetColor.g;
		}
		if (m_B)
		{
			currentColor.b = targetColor.b;
		}
		if (m_A)
		{
			currentColor.a = targetColor.a;
		}

		return currentColor;
	}
}
