/*
 * Selects one cell of a face texture atlas by offsetting a mesh's original UVs. Init must run
 * before Update to cache the mesh and its UVs.
 */
using System;
using UnityEngine;

[Serializable]
public class MonkeyFaceComponent
{
    public GameObject target;
    private Mesh mesh;
    private Vector2[] origUVs;
    private float defaultOffsetX;
    public float charOffsetY;
    public int curComponentId;
    private int heightCount = 8;

    public void Init(float defaultOffsetX)
    {
        this.defaultOffsetX = defaultOffsetX; 
        mesh = this.target.GetComponent<MeshFilter>().mesh;
        this.origUVs = (Vector2[])this.mesh.uv.Clone();
    }


    public void Update(int componentId)
    {
        curComponentId = componentId;
        Vector2[] uvs = this.mesh.uv;
        float xOffset = defaultOffsetX;
        // Integer division picks the column. For example, componentId 10 with heightCount 8 gives
        // column 1, so x shifts by 0.25. Then 10 % 8 = 2 gives a y offset of 1 - 2/8 = 0.75, plus
        // charOffsetY.
        xOffset = xOffset + (Mathf.Floor(componentId / heightCount) * 0.25f);
        float yOffset = 1f - ((componentId % heightCount) * (1f / heightCount)) + charOffsetY;
        for (int index = 0; index < uvs.Length; index++)
        {
            // Offsets are added to the cached originals, so repeated calls do not accumulate.
            Vector2 origUv = this.origUVs[index];
            Vector2 newUv = uvs[index];
            newUv.x = origUv.x + xOffset;
            newUv.y = origUv.y + yOffset;
            uvs[index] = newUv;
        }

        this.mesh.uv = uvs;
    }
}
