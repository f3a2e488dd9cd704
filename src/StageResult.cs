/*
 * Static counters and flags describing the outcome of a stage.
 */
using UnityEngine;

public class StageResult
{
    public static int numOfBossEnemy =0;
    public static int numOfEnemy = 0;
    public static bool isSuccess = false;
    public static bool isItemGet = false;
}
