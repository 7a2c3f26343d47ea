/*
 * Asset that stores a sprite, a shared mesh and shared materials, exposed only through read-only
 * properties. A serialized version number is kept next to the constant api_version, which is 3;
 * this class itself never compares the two.
 */
using UnityEngine;
using UnityEngine.Serialization;


namespace Anima2D
{
	public class SpriteMesh : ScriptableObject
	{
		public const int api_version = 3;

		[SerializeField]
		[HideInInspector]
		int m_ApiVersion = 0;

		/// <summary>
		/// Data saved under the old field name "sprite" still loads into this field.
		/// </summary>
		[SerializeField]
		[FormerlySerializedAs("sprite")]
		Sprite m_Sprite = null;

		[SerializeField]
		Mesh m_SharedMesh = null;

		[SerializeField]
		Material[] m_SharedMaterials = null;
		
		public Sprite sprite
		{
			get
			{
				return m_Sprite;
			}
		}

		public Mesh sharedMesh
		{
			get
			{
				return m_SharedMesh;
			}
		}

		public Material[] sharedMaterials
		{
			get
			{
				return m_SharedMaterials;
			}
		}
	}
}
