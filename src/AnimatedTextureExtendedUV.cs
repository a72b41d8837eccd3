/*
 * Plays a sprite-sheet animation by picking one grid cell per frame from elapsed time, then
 * setting the main texture's offset and scale to that cell. Update passes the inspector fields to
 * SetSpriteAnimation every frame, so edits to them take effect at once. colNumber and rowNumber
 * shift the whole cycle by that many cells, so an animation can start partway into a larger sheet.
 */
using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour
{//The first row and col index is 0

    public int colNumber = 0;                //Number of displayed column (0-n)
    public int rowNumber = 0;                //Number of displayed row of cell (0-n)
    public int colCount = 4;                  //Number of all columns
    public int rowCount = 4;                  //Number of all rows
    public int totalCells = 4;                    //Number of all cells range(0-n)
    public int fps = 10;                         //Frame per second
    Vector2 offset = new Vector2();
 
    // Update is called once per frame
    void Update () {
        SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
    }
 
    void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
    {
        // Calculate index
        int index = (int)(Time.time * fps);

        // Repeat when exhausting all cells
        index = index % totalCells;

        // Size of every cell
        float sizeX = 1.0f / colCount;
        float sizeY = 1.0f / rowCount;
        
        Vector2 size = new Vector2(sizeX, sizeY);

        // Split into horizontal and vertical index
        var uIndex = index % colCount;
        // Example: fps 10 at Time.time 2.37 s gives index 23, which wraps to 3 with totalCells 4;
        // colCount 4 then gives uIndex 3 and vIndex 0.
        var vIndex = index / colCount;

        // Calculate current offset
        float offsetX = (uIndex + colNumber) * size.x;
        // Texture v runs upward from the bottom while rows count down from the top. With rowCount
        // 4, size.y is 0.25, so row 0 starts at v 0.75 and row 1 at v 0.5.
        float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y;
        
        Vector2 offset = new Vector2(offsetX, offsetY);

        // Set Renderer
        renderer.material.SetTextureOffset("_MainTex", offset);
        // The scale shrinks the texture to one cell so only that cell shows; renderer.material
        // gives this renderer its own material instance, leaving others that share it unchanged.
        renderer.material.SetTextureScale("_MainTex", size);
    }
}
