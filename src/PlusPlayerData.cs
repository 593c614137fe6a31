using UnityEngine;

[System.Serializable]
public class PlusPlayerData
{
    public float damage; //물이 -> 플레이어 데미지 * 무기 데미지 공식
    public float weaponSpeed; // 발사체 속력/ 발사체 사거리
    /// <summary>
    /// Starts at 1 while the other fields start at 0.
    /// </summary>
    public float weaponRate = 1f; // 공격 속도

    public float speed;
    public float size;
    
    public float cri;
}
