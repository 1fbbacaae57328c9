/*
 * Immediately destroys every listed GameObject, skipping null or already destroyed entries; it
 * also runs in edit mode.
 */
using UnityEngine;

namespace Assets.CommonB
{
	[ExecuteInEditMode]
	public class Remover : MonoBehaviour
	{
		public GameObject[] gameObjects;

		public void Execute()
		{
			foreach (GameObject g in gameObjects) 
			{
				if(g) DestroyImmediate(g);
			}
		}
	}
}
