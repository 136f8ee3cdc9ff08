// Stand-in for the outside minimap asset's item: there is no map here, only whether the item is on it.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool IsOnMap = true;

    /// <summary>Takes the item off the minimap; the component stays.</summary>
    public void DestroyItem(bool immediate) => IsOnMap = false;
}
