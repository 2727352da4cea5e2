/*
 * Declares the game's shared enums (effect names, move directions, trap kinds, gun kinds, UI
 * animation kinds), an integer x, y pair, and the serializable Map and Bot classes.
 */
using System;

public enum EffectName
{
    button_click, canhbao, update, dan1, no, close, daily, win, itembattu, coin, buocchan, nhay, thaydan, nhanqua, dongho
}

public enum MoveDirect { up, down, left, right }

public enum TrapType { stand, rotate, moving }

public enum GUN_TYPE { SHOTGUN, FLAME, GUNCONSECUTIVE }

public enum UIAnim
{
    scale, vibrate, scale_vibrate, stamp, move_and_fade_out, move_and_fade_out_same_time, move_and_fade_in_same_time,
    fade_out, fade_in, fade_in_out, scaleFrom, scaleFrom2, move_to_local, rotate, move_to_local_zero
}

public struct Vector2i
{
    public int x, y;
}

[Serializable]
public class Map { }

[Serializable]
public class Bot { }

public enum TAG { }

public enum hieuung { }
