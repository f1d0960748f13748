/*
 * Draws a minimap. Every frame it places a UI blip for the player and for each creature area and
 * den by scaling the object's x and z offset from the terrain origin onto the map rectangle, and
 * it turns the player blip's arrow child to match the player's heading. Start finds the player and
 * most area transforms by tag and exact name, and the rest come from the inspector. Each time the
 * component is enabled, the first Update also scrolls the map's parent ScrollRect so the player
 * blip is in view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMap : MonoBehaviour
{
    public Transform TerrainObject;
    /// <summary>
    /// Width and height of the terrain in world units. A world offset divided by these gives the
    /// fraction of the map it should cover.
    /// </summary>
    private float TerrainWidth = 2500;
    private float TerrainHeight = 2500;

    public Transform Player;
    public Transform TurtleArea;
    public Transform DolphinArea;
    public Transform SardineArea;
    public Transform TransparentJellyFishArea;
    public Transform OctopusArea;
    public Transform SeaHorseArea;
    public Transform FemaleArea;
    public Transform StarFishArea;
    public Transform WhaleArea;
    public Transform SharkArea;
    public Transform DenArea1;
    public Transform DenArea2;
    public Transform SquidArea;
    public Transform PenguinArea;
    public Transform SeaMonsterArea;


    public RectTransform Map;
    public RectTransform PlayerBlip;
    public RectTransform TurtleBlip;
    public RectTransform DolphinBlip;
    public RectTransform SardineBlip;
    public RectTransform TransparentJellyFishBlip;
    public RectTransform OctopusBlip;
    public RectTransform SeaHorseBlip;
    public RectTransform FemaleBlip;
    public RectTransform StarFishBlip;
    public RectTransform WhaleBlip;
    public RectTransform SharkBlip;
    public RectTransform DenBlip1;
    public RectTransform DenBlip2;
    public RectTransform SquidAreaBlip;
    public RectTransform PenguinAreaBlip;
    public RectTransform SeaMonsterAreaBlip;

    /// <summary>
    /// Scratch values reused for each blip in Update, holding the offset from the terrain origin
    /// along world x and world z.
    /// </summary>
    private float xPosition, yPosition;
    /// <summary>
    /// False until the scroll view has been centred on the player since the last enable.
    /// </summary>
    private bool setPlayer;

    void Start()
    {
        // Replaces any inspector value with the object tagged Player, whose position Update reads
        // every frame.
        Player = GameObject.FindWithTag("Player").transform;
        // Each name is compared exactly and names not listed are ignored. If two Area objects
        // share a name, the later one in the search result wins. SeaMonsterArea has no branch
        // here, so it keeps its inspector value.
        foreach(GameObject Spawner in GameObject.FindGameObjectsWithTag("Area"))
        {
            if(Spawner.name == "TurtleArea")
            {
                TurtleArea = Spawner.transform;
            }
            else if (Spawner.name == "DolphinArea")
            {
                DolphinArea = Spawner.transform;
            }
            else if (Spawner.name == "SardineArea")
            {
                SardineArea = Spawner.transform;
            }
            else if (Spawner.name == "TransparentJellyFishArea")
            {
                TransparentJellyFishArea = Spawner.transform;
            }
            else if (Spawner.name == "OctopusArea")
            {
                OctopusArea = Spawner.transform;
            }
            else if (Spawner.name == "SeaHorseArea")
            {
                SeaHorseArea = Spawner.transform;
            }
            else if (Spawner.name == "FemaleArea")
            {
                FemaleArea = Spawner.transform;
            }
            else if (Spawner.name == "StarFishArea")
            {
                StarFishArea = Spawner.transform;
            }
            else if (Spawner.name == "WhaleArea")
            {
                WhaleArea = Spawner.transform;
            }
            else if (Spawner.name == "SharkArea")
            {
                SharkArea = Spawner.transform;
            }
            else if (Spawner.name == "SquidArea")
            {
                SquidArea = Spawner.transform;
            }
            else if (Spawner.name == "PenguinArea")
            {
                PenguinArea = Spawner.transform;
            }
        }

        // Only DenArea1 and DenArea2 are recognised among objects tagged DenArea.
        foreach(GameObject denArea in GameObject.FindGameObjectsWithTag("DenArea"))
        {
            if(denArea.name == "DenArea1")
            {
                DenArea1 = denArea.transform;
            }
            else if(denArea.name == "DenArea2")
            {
                DenArea2 = denArea.transform;
            }
        }
    }
    void OnEnable()
    {
        // Clearing the flag makes the next Update scroll to the player again, so reopening the map
        // recentres it.
        setPlayer = false;
    }

    /// <summary>
    /// Runs after Start, so every area transform and blip used below must be assigned by then; none
    /// is checked for null.
    /// </summary>
    void Update()
    {
        // World z becomes map y because the map is a top-down view. Example: a player at x 1250,
        // terrain at x 0 and a map 1000 wide give 1250 / 2500 * 1000 = 500 along local x.
        xPosition = Player.position.x - TerrainObject.position.x;
        yPosition = Player.position.z - TerrainObject.position.z;
        // Map.rect is read every frame, so resizing the map panel rescales all blip positions with
        // no other change.
        PlayerBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        // Unity's yaw grows clockwise seen from above while a UI z rotation grows
        // counter-clockwise, so the arrow child is turned by the negated yaw. For example, a yaw
        // of 90 gives a z rotation of -90.
        PlayerBlip.transform.GetChild(0).GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -Player.eulerAngles.y);
        // The blip itself stays unrotated, so only the child arrow shows heading.
        PlayerBlip.localEulerAngles = new Vector3(0, 0, 0);

        //turtle camp position and rotation
        xPosition = TurtleArea.position.x - TerrainObject.position.x;
        yPosition = TurtleArea.position.z - TerrainObject.position.z;
        TurtleBlip.localPosition = new Vector3
            (
                                                    xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f

             );
        // Area blips carry no heading, and zero local rotation keeps each one aligned with its
        // parent.
        TurtleBlip.localEulerAngles = new Vector3(0, 0, 0);

        //dolphin camp position and rotation
        xPosition = DolphinArea.position.x - TerrainObject.position.x;
        yPosition = DolphinArea.position.z - TerrainObject.position.z;
        DolphinBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        DolphinBlip.localEulerAngles = new Vector3(0, 0, 0);

        // The remaining blocks repeat the same mapping for each area. Adding an area needs a
        // Transform, a blip and a block like these, plus a name branch in Start if it is to be
        // found by tag.
        xPosition = SardineArea.position.x - TerrainObject.position.x;
        yPosition = SardineArea.position.z - TerrainObject.position.z;
        SardineBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        SardineBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = TransparentJellyFishArea.position.x - TerrainObject.position.x;
        yPosition = TransparentJellyFishArea.position.z - TerrainObject.position.z;
        TransparentJellyFishBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        TransparentJellyFishBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = OctopusArea.position.x - TerrainObject.position.x;
        yPosition = OctopusArea.position.z - TerrainObject.position.z;
        OctopusBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);


        OctopusBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = SeaHorseArea.position.x - TerrainObject.position.x;
        yPosition = SeaHorseArea.position.z - TerrainObject.position.z;
        SeaHorseBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        SeaHorseBlip.localEulerAngles = new Vector3(0, 0, 0);
        xPosition = FemaleArea.position.x - TerrainObject.position.x;
        yPosition = FemaleArea.position.z - TerrainObject.position.z;
        FemaleBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        FemaleBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = StarFishArea.position.x - TerrainObject.position.x;
        yPosition = StarFishArea.position.z - TerrainObject.position.z;
        StarFishBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        StarFishBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = WhaleArea.position.x - TerrainObject.position.x;
        yPosition = WhaleArea.position.z - TerrainObject.position.z;
        WhaleBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);

        WhaleBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = SharkArea.position.x - TerrainObject.position.x;
        yPosition = SharkArea.position.z - TerrainObject.position.z;
        SharkBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        SharkBlip.localEulerAngles = new Vector3(0, 0, 0);

        // Den blips use the transforms found under the DenArea tag in Start.
        xPosition = DenArea1.position.x - TerrainObject.position.x;
        yPosition = DenArea1.position.z - TerrainObject.position.z;
        DenBlip1.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        DenBlip1.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = DenArea2.position.x - TerrainObject.position.x;
        yPosition = DenArea2.position.z - TerrainObject.position.z;
        DenBlip2.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        DenBlip2.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = SquidArea.position.x - TerrainObject.position.x;
        yPosition = SquidArea.position.z - TerrainObject.position.z;
        SquidAreaBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        SquidAreaBlip.localEulerAngles = new Vector3(0, 0, 0);

        xPosition = PenguinArea.position.x - TerrainObject.position.x;
        yPosition = PenguinArea.position.z - TerrainObject.position.z;
        PenguinAreaBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        PenguinAreaBlip.localEulerAngles = new Vector3(0, 0, 0);

        // SeaMonsterArea is not looked up in Start, so this block relies on the inspector
        // assignment.
        xPosition = SeaMonsterArea.position.x - TerrainObject.position.x;
        yPosition = SeaMonsterArea.position.z - TerrainObject.position.z;
        SeaMonsterAreaBlip.localPosition = new Vector3(xPosition / TerrainWidth * Map.rect.width,
                                                   yPosition / TerrainHeight * Map.rect.height,
                                                   0.0f);
        SeaMonsterAreaBlip.localEulerAngles = new Vector3(0, 0, 0);

        // Runs once per enable, after this frame's blip positions above have been set.
        if (!setPlayer)
        {

            // Fetches the player again by tag before scrolling to it.
            Player = GameObject.FindWithTag("Player").transform;
            // The normalized scroll position is the blip's anchored offset divided by the map
            // size; for example, anchored y 250 on a map 1000 high gives 0.25. The result is a 0
            // to 1 fraction only while the offset lies between zero and the map size.
            Map.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = (PlayerBlip.anchoredPosition.y / Map.rect.height);
            // Horizontal works the same way with x over width; for example, anchored x 500 on a
            // map 1000 wide gives 0.5.
            Map.parent.GetComponent<ScrollRect>().horizontalNormalizedPosition = (PlayerBlip.anchoredPosition.x / Map.rect.width);
            
            setPlayer = true;

        }

        
    }

}
