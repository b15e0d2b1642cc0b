using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the image in as the player walks right along tilemap row -1.
/// </summary>
public class InfinityMountain : MonoBehaviour
{
    [SerializeField] UnityEngine.Tilemaps.Tilemap tMap;
    Vector2Int lastTile;

    [SerializeField] Image stupidMan;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        Vector3Int playerCell = tMap.WorldToCell(PlayerManager.instance.transform.position);
        // Only row -1 and non-negative columns change the alpha; elsewhere the last value stays.
        if (playerCell.y != -1)
        {
            return;
        }

        if (playerCell.x < 0)
        {
            return;
        }

        // Alpha reaches full at column 50, for example column 25 gives 0.5; beyond 50 it exceeds
        // 1.
        stupidMan.color = new Color(1, 1, 1, playerCell.x / 50f);


    }
}
