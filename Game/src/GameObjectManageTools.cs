/*
 * Exposes a GameObjectManage subclass instance through a static field created at type
 * initialization.
 */
using UnityEngine;

public class GameObjectManageTools :GameObjectManage
{

    GameObjectManageTools()
    {
        s_GameObjectManageTools = this;
    }
    public static GameObjectManageTools s_GameObjectManageTools = new GameObjectManageTools();

 
}
