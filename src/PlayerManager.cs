/*
 * Scene-wide access point to the player's controller, mortality and sprite view. Awake fills any
 * reference left unassigned from this object's components or from a child named View.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public static PlayerManager instance { get; private set; }

    [SerializeField] PlayerController myController;
    public PlayerController MyController { get { return myController; } }

    [SerializeField] PlayerMortality myMortality;
    public PlayerMortality MyMortality { get { return myMortality; } }

    [SerializeField] SpriteRenderer myView;
    public SpriteRenderer MyView { get { return myView; } }

    /// <summary>
    /// Set by RockMemeManager; TurtleGuardianManager requires it before killing its turtle.
    /// </summary>
    public bool isTrueRock = false;

    private void Awake()
    {
        instance = this;

        // Inspector assignments take priority; lookups run only for null fields.
        if(MyMortality == null)
        {
            myMortality = this.GetComponent<PlayerMortality>();
        }
        if(MyController == null)
        {
            myController = GetComponent<PlayerController>();
        }
        if(myView == null)
        {
            myView = transform.Find("View").GetComponent<SpriteRenderer>();
        }
    }
}
