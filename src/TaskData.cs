using System.Collections.Generic;

/// <summary>
/// Stage targets of the tiered main tasks, indexed by XTask.targetnext.
/// </summary>
public static class TaskData
{
    public static List<int> Grade = new List<int> { 4, 11 };                                   // 21 player level
    public static List<int> DogGrade = new List<int> { 5, 10, 20, 30, 40, 50 };                // 23 dog grade reached
    public static List<int> nobilityDog = new List<int> { 1, 3, 6, 10 };                       // 24 noble dogs owned
    public static List<int> DogUp = new List<int> { 3, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50 }; // 27 dog grade unlocked
    public static List<int> bisaiTimes = new List<int> { 1, 5, 10, 30 };                      // 28 races run
    public static List<int> jifenNum = new List<int> { 10, 50, 100, 200, 300 };               // 29 race points
}
