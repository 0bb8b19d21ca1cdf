/*
 * References to the item, event, job, quest and UI managers only.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public ItemManager itemManager;
    public EventManager eventManager;
    public JobManager jobManager;
    public QuestManager questManager;
    public UIManager uIManager;
}
