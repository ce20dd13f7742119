/*
 * Holds one task's data: id, type, target settings, a set of character numbers, a disposable flag,
 * description text and rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class Task
{
    public int id;
    public TaskType taskType;
    public int targetMode;
    public HashSet<int> characters;
    public bool isDisposable;
    public string targetType;
    public int targetCount;
    public string disc;
    public IList<Reward> rewards;
}
