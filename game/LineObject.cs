/*
 * Each frame copies the wayPoints array into the CustomLineRenderer on the same object, setting
 * one vertex per waypoint with a fixed width.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class LineObject : MonoBehaviour
{
	public UnityScript.Lang.Array wayPoints;

	private CustomLineRenderer customLineRenderer;

	public virtual void Start()
	{
		GetComponent<Renderer>().enabled = true;
	}

	public virtual void Update()
	{
		if (this != null && gameObject != null)
		{
			RefreshLine();
		}
	}

	public virtual void RefreshLine()
	{
		float lineWidth = 0.005f;
		if (customLineRenderer == null && gameObject != null)
		{
			// Looked up lazily and kept, so the search repeats only until a renderer is found.
			customLineRenderer = (CustomLineRenderer)gameObject.GetComponent(typeof(CustomLineRenderer));
		}
		if (customLineRenderer != null && !RuntimeServices.EqualityOperator(wayPoints, null))
		{
			customLineRenderer.SetVertexCount(wayPoints.length);
			for (int i = 0; i < wayPoints.length; i++)
			{
				// Each element must be a boxed Vector3; anything else makes the cast throw.
				customLineRenderer.SetPosition(i, (Vector3)wayPoints[i]);
				customLineRenderer.SetWidth(i, lineWidth);
			}
		}
	}

	public virtual void Main()
	{
	}
}
