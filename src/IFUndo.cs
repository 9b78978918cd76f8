using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps undo and redo stacks of text-and-caret snapshots for one InputField and replays them on
/// Ctrl+Z and Ctrl+Y while that field is selected. SaveUndo pushes the field's state, and Undo and
/// Redo move snapshots between the stacks and write them back through DataSet. The notUserChange
/// flag makes the next SaveUndo call skip the state they wrote. GetData and SetData hand the stacks
/// and text out and back in.
/// </summary>
public class IFUndo : MonoBehaviour
{
    InputField inputField;
    Stack<IFUndoData> undoStates = new Stack<IFUndoData>();
    Stack<IFUndoData> redoStates = new Stack<IFUndoData>();

    float lastZPress;
    float lastYPress;
    bool notUserChange;
    // Use this for initialization
    void Start()
    {
        inputField = GetComponent<InputField>();
        // The first snapshot is the starting text, so undo can return to it.
        SaveUndo();
    }

    // Update is called once per frame
    void Update()
    {
        lastZPress += Time.deltaTime;
        lastYPress += Time.deltaTime;
        // Z is checked before Y, so holding both only undoes; a held key repeats every frame once
        // its timer passes DataManager.longPressTime.
        if (Input.GetKey(KeyCode.LeftControl))
        {
            if (EventSystem.current?.currentSelectedGameObject?.GetComponent<InputField>() == inputField)
            {
                if (Input.GetKeyDown(KeyCode.Z))
                {
                    lastZPress = 0;
                    Undo();
                }
                else if (Input.GetKey(KeyCode.Z) && lastZPress > DataManager.longPressTime)
                {
                    Undo();
                }
                else if (Input.GetKeyDown(KeyCode.Y))
                {
                    lastYPress = 0;
                    Redo();
                }
                else if (Input.GetKey(KeyCode.Y) && lastYPress > DataManager.longPressTime)
                {
                    Redo();
                }
            }
        }
    }


    public void SetData(IFUndoDataSet ifUndoDataSet)
    {
        try
        {
            undoStates = ifUndoDataSet.undoStates;
        }
        catch
        {
            Debug.Log(gameObject);
            throw;
        }
        redoStates = ifUndoDataSet.redoStates;
        // The text is written back only when this equality with a fresh IFUndoDataSet holds.
        if (ifUndoDataSet == new IFUndoDataSet())
        {
            inputField.text = ifUndoDataSet.nowTest;
        }
    }

    public IFUndoDataSet GetData()
    {
        return new IFUndoDataSet
        {
            undoStates = undoStates,
            redoStates = redoStates,
            nowTest = inputField.text
        };
    }

    public void SaveUndo()
    {
        // Skips exactly one call after Undo or Redo has set the field, then clears the flag.
        if (notUserChange)
        {
            notUserChange = false;
            return;
        }
        if (redoStates.Count == 0)
        {
            try
            {
                undoStates.Push(new IFUndoData(inputField.caretPosition, inputField.text));
            }
            catch { }
        }
        else
        {
            undoStates.Push(new IFUndoData(inputField.caretPosition, inputField.text));
            // A new edit after an undo drops the redo history.
            redoStates = new Stack<IFUndoData>();
        }
    }
    void Undo()
    {
        if (undoStates.Count > 0)
        {
            notUserChange = true;
            // The top of the undo stack is the current state. With undo [A, B], B moves to redo
            // and A is shown, leaving undo [A] and redo [B]; Redo then pushes B back.
            DataSet(undoStates.Peek());
            redoStates.Push(undoStates.Pop());
            if (undoStates.Count != 0)
            {
                notUserChange = true;
                DataSet(undoStates.Peek());
            }
        }
    }
    void Redo()
    {
        if (redoStates.Count > 0)
        {
            notUserChange = true;
            // Moves the top redo state back to undo and shows it.
            DataSet(redoStates.Peek());
            undoStates.Push(redoStates.Pop());
        }
    }
    void DataSet(IFUndoData inIFUndoData)
    {
        inputField.text = inIFUndoData.text;
        inputField.caretPosition = inIFUndoData.cursorPos;
    }
}

public class IFUndoData
{
    public int cursorPos;
    public string text;
    public IFUndoData(int cpos, string str)
    {
        cursorPos = cpos;
        text = str;
    }
}
