/*
 * Builds a tiled 2D floor in the scene. GenerateFloor works out the tile spacing and makes a root
 * and a midpoint object. Then, for each floor component, it makes a child parent and either fills
 * the whole grid or lines its border with instantiated tiles. Each tile's sprite is drawn by
 * weight from that component's palettes, and ClearEnviorement destroys the generated hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;


public class FloorGenerator : MonoBehaviour
{
    public float spritePixelsPerUnit;
    public SpriteSize spriteSize;
    public string mapName;
    public Vector3 mapPosition;
    public int mapSizeX, mapSizeY;
    public List<FloorComponent> floorComponents;

    [Header("Created Enviorements")]
    [ReadOnly]
    public GameObject mapParent;
    [ReadOnly]
    public GameObject midPoint;
    [ReadOnly]
    public List<GameObject> componentParents;
    /// <summary>
    /// Kept between calls, so a spriteSize other than x128 or x64 reuses the last value, or 0 on
    /// the first call, which stacks every tile at mapPosition.
    /// </summary>
    float sizeCoef = 0;
    GameObject parentObje;

    float coef;
    GameObject cur;
    SpriteRenderer curSR;
    /// <summary>
    /// Only GetFloorPalette uses rand and the field i; the loops declare their own i.
    /// </summary>
    int rand, i;

    public void GenerateFloor()
    {
        if (this.spriteSize == SpriteSize.x128)
            sizeCoef = 1.28f;
        else if (this.spriteSize == SpriteSize.x64)
            sizeCoef = 0.64f;
        mapParent = new GameObject(mapName);
        midPoint = new GameObject("MidPoint");
        // Tile spacing in world units: with 100 pixels per unit and x128 sprites, coef is 1 * 1.28
        // = 1.28.
        coef = (100 / spritePixelsPerUnit) * sizeCoef;
        midPoint.transform.SetParent(mapParent.transform);
        // Centre of the grid: mapSizeX 10 at that spacing gives x = mapPosition.x + 9 * 1.28 / 2 =
        // mapPosition.x + 5.76.
        midPoint.transform.position = new Vector3(mapPosition.x + (mapSizeX - 1) * coef / 2, mapPosition.y + (mapSizeY - 1) * coef / 2, 0);
        // Nothing is cleared first, so a second call adds another map and keeps appending to
        // componentParents.
        for (int i = 0; i < floorComponents.Count; i++)
        {
            parentObje = new GameObject(floorComponents[i].parentName);
            parentObje.transform.SetParent(mapParent.transform);
            // FillArea and EncloseArea parent their tiles to the last entry of componentParents,
            // so this add must come before them.
            componentParents.Add(parentObje);

            if (floorComponents[i].paletteUsingType == PaletteUsingType.FillArea)
            {
                FillArea(i);
            }
            else if (floorComponents[i].paletteUsingType == PaletteUsingType.EncloseArea)
            {
                EncloseArea(i);
            }
        }

    }

    /// <summary>
    /// Places one tile per grid cell, column by column, spaced by coef from mapPosition.
    /// </summary>
    void FillArea(int componentNo)
    {
        for (int i = 0; i < mapSizeX; i++)
        {
            for (int j = 0; j < mapSizeY; j++)
            {
                cur = Instantiate(floorComponents[componentNo].floorObject, new Vector3(i * coef + mapPosition.x, j * coef + mapPosition.y, 0), Quaternion.identity);
                cur.transform.SetParent(componentParents[componentParents.Count - 1].transform);
                curSR = cur.GetComponent<SpriteRenderer>();
                curSR.sprite = GetFloorPalette(componentNo);
                curSR.sortingOrder = floorComponents[componentNo].orderInLayer;
            }
        }
    }

    /// <summary>
    /// The bottom and top rows get tiles turned 90 degrees and the left and right columns get
    /// unturned ones; each corner cell receives two tiles, one from each loop.
    /// </summary>
    void EncloseArea(int componentNo)
    {
        for (int i = 0; i < mapSizeX; i++)
        {
            cur = Instantiate(floorComponents[componentNo].floorObject, new Vector3(i * coef + mapPosition.x, mapPosition.y, 0), Quaternion.identity);
            cur.transform.Rotate(Vector3.forward * 90f);
            cur.transform.SetParent(componentParents[componentParents.Count - 1].transform);
            curSR = cur.GetComponent<SpriteRenderer>();
            curSR.sprite = GetFloorPalette(componentNo);
            curSR.sortingOrder = floorComponents[componentNo].orderInLayer;

            cur = Instantiate(floorComponents[componentNo].floorObject, new Vector3(i * coef + mapPosition.x, (mapSizeY - 1) * coef + mapPosition.y, 0), Quaternion.identity);
            cur.transform.SetParent(componentParents[componentParents.Count - 1].transform);
            cur.transform.Rotate(Vector3.forward * 90f);
            curSR = cur.GetComponent<SpriteRenderer>();
            curSR.sprite = GetFloorPalette(componentNo);
            curSR.sortingOrder = floorComponents[componentNo].orderInLayer;
        }
        for (int i = 0; i < mapSizeY; i++)
        {
            cur = Instantiate(floorComponents[componentNo].floorObject, new Vector3(mapPosition.x, i * coef + mapPosition.y, 0), Quaternion.identity);
            cur.transform.SetParent(componentParents[componentParents.Count - 1].transform);
            curSR = cur.GetComponent<SpriteRenderer>();
            curSR.sprite = GetFloorPalette(componentNo);
            curSR.sortingOrder = floorComponents[componentNo].orderInLayer;

            cur = Instantiate(floorComponents[componentNo].floorObject, new Vector3((mapSizeX - 1) * coef + mapPosition.x, i * coef + mapPosition.y, 0), Quaternion.identity);
            cur.transform.SetParent(componentParents[componentParents.Count - 1].transform);
            curSR = cur.GetComponent<SpriteRenderer>();
            curSR.sprite = GetFloorPalette(componentNo);
            curSR.sortingOrder = floorComponents[componentNo].orderInLayer;
        }
    }

    /// <summary>
    /// Palette rates are ascending cumulative bounds, and rand runs from 0 to one below the last
    /// rate; with rates 50 and 100, draws 0..50 pick the first sprite and 51..99 the second. If
    /// none fits, it logs and returns null.
    /// </summary>
    public Sprite GetFloorPalette(int componentNo)
    {
        rand = UnityEngine.Random.Range(0, floorComponents[componentNo].palettes[floorComponents[componentNo].palettes.Count - 1].rate);
        for (i = 0; i < floorComponents[componentNo].palettes.Count; i++)
        {
            if (rand <= floorComponents[componentNo].palettes[i].rate)
            {
                return floorComponents[componentNo].palettes[i].sprite;
            }
        }
        Debug.Log("ERROR: FloorGenerator.GetFloorPalette");
        return null;
    }

    /// <summary>
    /// DestroyImmediate removes the root and all its tiles at once, which Unity also permits in the
    /// editor outside play mode; the list is cleared only when a root exists.
    /// </summary>
    public void ClearEnviorement()
    {
        if (mapParent != null)
        {
            DestroyImmediate(mapParent);
            componentParents.Clear();
        }
    }
}

/// <summary>
/// paletteUsingType picks the layout, and orderInLayer sets the sorting order of every tile the
/// component places.
/// </summary>
[System.Serializable]
public class FloorComponent
{
    public string parentName;
    public GameObject floorObject;
    public PaletteUsingType paletteUsingType;
    public int orderInLayer;
    public List<Palette> palettes;

}

[System.Serializable]
public class Palette
{
    public Sprite sprite;
    public int rate;
}
