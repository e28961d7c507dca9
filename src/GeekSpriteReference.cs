/*
 * Serializable reference to a sprite by collection GUID and texture GUID. Each property read
 * resolves it again, through GeekSpriteIndex and then the collection's GetSprite.
 */
using UnityEngine;

 [System.Serializable]
 public class GeekSpriteReference
 {
 	public string textureGUID = string.Empty;
 	public string collectionGUID = string.Empty;

 	public GeekSpriteReference(string collectionID, string textureID)
 	{
 		this.collectionGUID = collectionID;
 		this.textureGUID = textureID;
 	}

 	public GeekSpriteData sprite
 	{
 		get
 		{
 			return this.collection.GetSprite(this.textureGUID);
 		}
 	}

 	public GeekSpriteCollection collection
 	{
 		get
 		{
 			return GeekSpriteIndex.GetCollection(this.collectionGUID);
 		}
 	}

 	public QuadData data
 	{
 		get
 		{
 			return this.sprite.data;
 		}
 	}

 	/// <summary>
 	/// Returns false when either GUID is null or empty, or when either lookup finds nothing.
 	/// </summary>
 	public bool IsValid()
 	{
 		if (string.IsNullOrEmpty(this.collectionGUID))
 		{
 			return false;
 		}
 		if (string.IsNullOrEmpty(this.textureGUID))
 		{
 			return false;
 		}
 		// The && short-circuits, so the sprite lookup runs only after a collection was found.
 		return this.collection != null && this.sprite != null;
 	}

 	public override string ToString()
 	{
 		return string.Format("[GeekSpriteReference: collectionGUID={0} textureGUID={1}]", this.collectionGUID, this.textureGUID);
 	}
 }
