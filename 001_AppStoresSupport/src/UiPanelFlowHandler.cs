/*
 * Holds two fixed panel orders: single player goes from the main menu to character selection, and
 * multiplayer adds session players between them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiPanelFlowHandler {
    List<UI_Panels> singlePlayerFlow = new List<UI_Panels> {
        UI_Panels.MainMenu,
        UI_Panels.CharacterSelection
    };

    List<UI_Panels> multiplayerFlow = new List<UI_Panels> {
        UI_Panels.MainMenu,
        UI_Panels.SessionPlayers,
        UI_Panels.CharacterSelection
    };
}
