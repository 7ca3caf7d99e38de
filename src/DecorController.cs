using UnityEngine;

/// <summary>
/// Draws the decor above a player or guard standing in its trigger, then puts the order back.
/// </summary>
public class DecorController : MonoBehaviour
{
    public Renderer decor;

    private int _defaultOrder;

    // Use this for initialization
    void Start()
    {
        _defaultOrder = decor.sortingOrder;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == null)
            return;

        switch (other.tag)
        {
            case "Player":
            case "Guard":
                // One above the intruder's order, added to the decor's own default order.
                decor.sortingOrder = _defaultOrder + other.GetComponent<Renderer>().sortingOrder + 1;
                break;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // The order is put back when a Player or a Guard leaves.
        if (other.CompareTag("Player") || other.CompareTag("Guard"))
        {
            decor.sortingOrder = _defaultOrder;
        }
    }
}
