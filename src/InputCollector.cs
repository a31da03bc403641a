using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the mouse into input events for the primary finger, and the wheel into zoom steps, and
/// hands each to the handlers in priority order until one takes it.
/// </summary>
public class InputCollector
{
	public delegate bool InputHandler(InputEvent inputEvent, FingerID finger);

	readonly List<KeyValuePair<int, InputHandler>> m_handlers = new List<KeyValuePair<int, InputHandler>>();
	bool m_fingerDown;
	Vector3 m_fingerPosition;

	/// <summary>
	/// Lower priorities are asked first; equal ones in the order they were added.
	/// </summary>
	public void AddHandler(InputHandler handler, int priority)
	{
		int index = m_handlers.FindIndex(entry => entry.Key > priority);
		m_handlers.Insert(index < 0 ? m_handlers.Count : index, new KeyValuePair<int, InputHandler>(priority, handler));
	}

	public void Update()
	{
		Vector3 position = Input.mousePosition;
		if (Input.GetMouseButton(0))
		{
			if (!m_fingerDown)
			{
				Send(InputEvent.EventType.FingerDown, position);
			}
			else if (position.x != m_fingerPosition.x || position.y != m_fingerPosition.y)
			{
				Send(InputEvent.EventType.FingerMove, position);
			}
		}
		else if (m_fingerDown)
		{
			Send(InputEvent.EventType.FingerUp, position);
		}
		m_fingerDown = Input.GetMouseButton(0);
		m_fingerPosition = position;

		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (wheel != 0f)
		{
			Send(wheel > 0f ? InputEvent.EventType.ZoomInStep : InputEvent.EventType.ZoomOutStep, position);
		}
	}

	void Send(InputEvent.EventType type, Vector3 position)
	{
		InputEvent inputEvent = new InputEvent(type, position.x, position.y);
		foreach (KeyValuePair<int, InputHandler> entry in m_handlers.ToArray())
		{
			if (entry.Value(inputEvent, FingerID.PrimaryFinger))
			{
				return;
			}
		}
	}
}
