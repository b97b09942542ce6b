/*
 * Builds partList, a list of PartVersion values, from integer fields through Inspector context
 * menus and public methods. Each method treats an int below the count of PartVersion names as a
 * value to cast into the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class OutPutChange : MonoBehaviour
{
    public int addIndex;
    public int addNumber;
    public int begin;
    public int end;
    public List<PartVersion> partList = new List<PartVersion>();

    private void Start()
    {
    }

    private void Update()
    {
    }


    [ContextMenu("添加选中的")]
    public void AddChoose()
    {
        // Adds the value numbered addNumber only when it is below the name count; addNumber itself
        // is left unchanged.
        int Length = Enum.GetNames(typeof(PartVersion)).GetLength(0);
        if (addNumber < Length)
        {
            PartVersion pv = ((PartVersion)addNumber);
            partList.Add(pv);
        }
    }

    public void AddChooseAndAdd()
    {
        int Length = Enum.GetNames(typeof(PartVersion)).GetLength(0);
        if (addNumber < Length)
        {
            PartVersion pv = ((PartVersion)addNumber);
            partList.Add(pv);
        }
        // Advances even when nothing was added, so repeated calls step through values in order.
        addNumber++;
    }

    public void AddRang()
    {
        partList.Clear();
        // Rebuilds the list from begin up to but not including end; begin 2 and end 5 add 2, 3 and
        // 4, logging each number at or past the count.
        for (int i = begin; i < end; ++i)
        {
            int Length = Enum.GetNames(typeof(PartVersion)).GetLength(0);
            if (i < Length)
            {
                PartVersion pv = ((PartVersion)i);
                partList.Add(pv);
            }
            else
            {
                UnityEngine.Debug.Log("越界了");
            }
        }
    }


    [ContextMenu("修改选中的")]
    public void ChangeChoose()
    {
        int Length = Enum.GetNames(typeof(PartVersion)).GetLength(0);
        // Replaces the entry at addIndex only when that slot exists and addNumber is below the
        // count.
        if (addNumber < Length && addIndex < partList.Count)
        {
            PartVersion pv = ((PartVersion)addNumber);
            partList[addIndex] = pv;
        }
    }

    [ContextMenu("选择全部")]
    public void ChangeAll()
    {
        partList.Clear();
        int Length = Enum.GetNames(typeof(PartVersion)).GetLength(0);
        // Fills the list with every number from 0 up to the name count, in order.
        for (int i = 0; i < Length; ++i)
        {
            PartVersion pv = (PartVersion)i;
            partList.Add(pv);
        }
    }

    [ContextMenu("取消全部")]
    public void ChangeNone()
    {
        partList.Clear();
    }

    private void ShowMessage(string str)
    {
        Debug.Log(str);
    }
}
