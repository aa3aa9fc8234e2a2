using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using RalveDex;

public class UIViews : MonoSingleton<UIViews>
{
	#region Public methods

	/// <summary>
	/// Changes the UI view.
	/// </summary>
	/// <returns><c>true</c>, if view changed, <c>false</c> otherwise.</returns>
	/// <param name="_ViewName">The name of the view, you find in the brackets on the views components.</param>
	public bool ChangeView(string _ViewName)
	{
		// The stack's top is always the current view, so asking for it again does nothing and
		// returns false.
		if (m_BackViews.Count > 0 && _ViewName == m_BackViews.Peek())
		{
			Debug.LogWarning("ERROR from UIViews.ChangeView() : Intent to load the same view.");
			return false;
		}
		// This is a linear search, and the first entry with a matching name wins.
		for (int i = m_Views.Length, j=0 ; j < i ; j++)
		{
			if (m_Views[j].viewName == _ViewName)
			{
				// Listeners receive the whole display entry before the name is pushed onto the
				// history.
				ViewEventsManager.TriggerEvent("UI_ChangeViewSuccess", m_Views[j]);
				Debug.Log("Change view to " + _ViewName);
				m_BackViews.Push(_ViewName);
				return true;
			}
		}
		Debug.LogWarning("ERROR from UIViews.ChangeView() : The named view (\"" + _ViewName + "\") doesn't exist on the UIViews component.");
		return false;
	}

	/// <summary>
	/// Back to the previous UI view.
	/// </summary>
	/// <returns><c>true</c>, if view is changed, <c>false</c> otherwise.</returns>
	public bool Back()
	{
		// At least two entries are needed, the current view and one to go back to.
		if (m_BackViews.Count > 1)
		{
			m_BackViews.Pop();
			// Pop the current view, then pop the previous one so that ChangeView pushes it again.
			// This leaves the history one entry shorter. For example, [A,B,C] becomes [A,B].
			return ChangeView(m_BackViews.Pop());
		}
		return false;
	}

	#endregion

	#region Private attributes

	[Serializable]
	public struct UIViewDisplay
	{
		public string viewName;
		public bool pins;
		public bool pinsOverlay;
		public bool rotatePlanet;
		public bool clickOnPins;
	}

	[SerializeField]UIViewDisplay[] m_Views = new UIViewDisplay[0];
	Stack<string> m_BackViews = new Stack<string>();

	#endregion
}
