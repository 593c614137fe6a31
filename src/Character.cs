/*
 * Holds static stat multipliers for the chosen character. Each property reads
 * GameManager.instance.playerId when it is read, so a value depends on playerId having been set
 * first. A value of 1 (or 0 for Count and Critical) means no bonus.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    /// <summary>
    /// Movement factor: 1.15 for ids 0, 2, 6 and 10, and 1 for every other id.
    /// </summary>
    public static float Speed
    {
        get
        {
            switch (GameManager.instance.playerId)
            {
                case 0: // 로넨
                    return 1.15f;
                case 2: // 루볼레
                    return 1.15f;
                case 6: // 아구
                    return 1.15f;
                case 10: // 카리나
                    return 1.15f;
                default: // 다른 캐릭터들
                    return 1;
            }
        }
    }

    /// <summary>
    /// Weapon speed factor, 1.2 for id 1 only.
    /// </summary>
    public static float WeaponSpeed
    {
        get
        {
            if (GameManager.instance.playerId == 1) // 대니 (Daniel)
            {
                return 1.2f;
            }
            else // 다른 캐릭터들
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Returns 0.85 for the same four ids that get the Speed bonus, and 1 for all others.
    /// </summary>
    public static float WeaponRate
    {
        get
        {
            switch (GameManager.instance.playerId)
            {
                case 0: // 로넨
                    return 0.85f;
                case 2: // 루볼레
                    return 0.85f;
                case 6: // 아구
                    return 0.85f;
                case 10: // 카리나
                    return 0.85f;
                default: // 다른 캐릭터들
                    return 1;
            }
        }
    }

    /// <summary>
    /// Damage factor, 1.15 for ids 3, 5, 8 and 9.
    /// </summary>
    public static float Damage
    {
        get
        {
            switch (GameManager.instance.playerId)
            {
                case 3: // 미라
                    return 1.15f;
                case 5: // 아이리
                    return 1.15f;
                case 8: // 이브
                    return 1.15f;
                case 9: // 이오리
                    return 1.15f;
                default: // 다른 캐릭터들
                    return 1;
            }
        }
    }

    /// <summary>
    /// Flat amount rather than a factor: 1 for id 1, and 0 for all others.
    /// </summary>
    public static int Count
    {
        get
        {
            if (GameManager.instance.playerId == 1)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }

     /// <summary>
     /// Size factor, 1.2 for id 7 only.
     /// </summary>
     public static float Size
    {
        get
        {
            if (GameManager.instance.playerId == 7) // 유키
            {
                return 1.2f;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Flat value of 10 for ids 4 and 11, and 0 for others.
    /// </summary>
    public static float Critical
    {
        get
        {
            switch (GameManager.instance.playerId)
            {
                case 4: // 사쿠네
                    return 10;
                case 11: // 키이
                    return 10;
                default: // 다른 캐릭터들
                return 0;
            }
        }

    }

    /// <summary>
    /// Max health factor, 1.2 for id 7. CharacterSelect.GameStart applies it to
    /// GameManager.MaxHealth.
    /// </summary>
    public static float health
    {
        get
        {
            if (GameManager.instance.playerId == 7)
            {
                return 1.2f;
            }
            else
            {
                return 1;
            }
        }
    }
}
