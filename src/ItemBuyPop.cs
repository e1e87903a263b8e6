using UnityEngine;

public class ItemBuyPop : MonoBehaviour
{
    /// <summary>
    /// SceneBuilder puts this on popup 15 only.
    /// </summary>
    public int itemkind;                                                        //0 hammer, 1 bomb, 2 lightning
}
