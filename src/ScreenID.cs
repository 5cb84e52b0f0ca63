/*
 * Lists app screens; NONE is 0, so a default value means no screen, and the trailing NUM equals
 * 12, the entry count.
 */
using Core;
using UnityEngine;

public enum ScreenID
{
    NONE = 0,
    START_SCREEN,
    GAMEPLAY_SCREEN,
    SHOP_SCREEN,
    CHALLENGES_SCREEN,
    ENDLESS_CUP_SELECTION_SCREEN,
    CHALLENGES_MAP_SCREEN,
    XP_REWARD_SCREEN,
    RESULT_SCREEN,
    MULTIPLAYER_LOBBY,
    MULTIPLAYER_GAMEPLAY_SCREEN,
    MULTIPLAYER_GAMEOVER_SCREEN,
    NUM
}
