/*
 * Swaps the system mouse cursor between two textures as the left mouse button is pressed and
 * released, starting from the default texture once the scene begins.
 */
using UnityEngine;

public class CursorScript : MonoBehaviour
{
    public static CursorScript instance = null;

    public Texture2D defaultCursor;
    public Texture2D pressedCursor;

    /// <summary>
    /// Hotspots are pixel offsets inside each texture that mark the click point, so the pressed
    /// image can point from a different spot.
    /// </summary>
    public Vector2 hotSpotUp = new Vector2(7, 11);
    public Vector2 hotSpotDown = new Vector2(2, 14);

    void Awake()
    {
    }    

    // Start is called before the first frame update
    void Start()
    {
        if(defaultCursor != null)
        {
            Cursor.SetCursor(defaultCursor, hotSpotUp, CursorMode.Auto);
        }        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Cursor.SetCursor(pressedCursor, hotSpotDown, CursorMode.Auto);
        }

        if(Input.GetMouseButtonUp(0))
        {
            Cursor.SetCursor(defaultCursor, hotSpotUp, CursorMode.Auto);
        }
    }
}
