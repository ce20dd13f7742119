/*
 * Static state shared by the paging list scripts: panel, item count, current index, spacing and
 * width.
 */
using UnityEngine;

public class Globe {

    //全局图库框变量
    public static GameObject ListPanel;
    public static int list_count;//一共几个角色
    public static int list_currentIndex;
    public static float list_offset;
    public static string list_go_name;

    public static float screenWorldWidth; 
}
