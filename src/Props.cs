/*
 * Serializable item-table row that can copy itself, so a caller can change a copy's counters
 * without touching the original row.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[System.Serializable]
//道具表
public class Props : IDeepClone<Props>
{
    //ID
    public int id;
    public string name;
    //使用状态的图标
    public string icon;
    //可使用次数
    public int usageCount;
    public int resultCount;
    public int resultId;
    public PropsType type;
    public ConsumType consumType;

    /// <summary>
    /// Copies every field by hand; a field added to the class must also be added here, or copies
    /// get its default value.
    /// </summary>
    public Props Clone()
    {
        return new Props() 
            {
                id = this.id,
                name = this.name,
                icon = this.icon,
                usageCount = this.usageCount,
                resultId=this.resultId,
                resultCount=this.resultCount,
                type=this.type,
                consumType=this.consumType
            };
    }
}
