using UnityEngine;

/// <summary>
/// Wave table: for each of the three wave sets and each row (saved WaveMap + 1, 1 to 5), the enemy
/// count of waves 1 to 7. 0 means the row has no such wave. Later rows are harder.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading instance;

    int[,,] waves = {
        { { 3, 4, 5, 0, 0, 0, 0 }, { 4, 5, 6, 7, 0, 0, 0 }, { 5, 6, 7, 8, 9, 0, 0 }, { 6, 7, 8, 9, 10, 11, 0 }, { 7, 8, 9, 10, 11, 12, 14 } },
        { { 4, 4, 6, 0, 0, 0, 0 }, { 5, 5, 7, 8, 0, 0, 0 }, { 6, 6, 8, 9, 10, 0, 0 }, { 7, 7, 9, 10, 11, 12, 0 }, { 8, 8, 10, 11, 12, 13, 15 } },
        { { 3, 5, 5, 0, 0, 0, 0 }, { 4, 6, 6, 8, 0, 0, 0 }, { 5, 7, 7, 9, 9, 0, 0 }, { 6, 8, 8, 10, 10, 12, 0 }, { 7, 9, 9, 11, 11, 13, 16 } },
    };

    void Awake()
    {
        instance = this;
    }

    public int GetInfoWave(int waveSet, int row, int waveNo)
    {
        return waves[waveSet - 1, row - 1, waveNo - 1];
    }
}
