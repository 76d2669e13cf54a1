using UnityEngine;

public class ItemSetting : MonoBehaviour
{
}
