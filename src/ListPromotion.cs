/*
 * Stores one promotion's id, title and description; SetPromotion copies all three values from
 * another instance onto this one.
 */
using UnityEngine;

public class ListPromotion : MonoBehaviour
{
    public int promotion_id { get; set; }

    public string promotion_title { get; set; }

    public string promotion_decription { get; set; }
    public void SetPromotion(ListPromotion promotionList)
    {
        promotion_id = promotionList.promotion_id;
        promotion_title = promotionList.promotion_title;
        promotion_decription = promotionList.promotion_decription;
    }
}
