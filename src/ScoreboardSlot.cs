/*
 * Keeps one scoreboard row on a Unity UI slot whose Image has Text children "name" and "points".
 * The score exists only as the text of the points label, so reads and increments parse it back to
 * an int. The row is placed directly by setPosition, or eased toward a target stored by
 * setNextPosition on each call to animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ScoreboardSlot
{
    public bool isEmpty;
    public int id;
    private Transform slot;
    private Image gui;
    private int nextPosition;
    private Text txtName;
    private Text txtScore;

    /// <summary>
    /// Expects children named "name" and "points" that carry Text components; the row starts empty
    /// with id 0 and score 0.
    /// </summary>
    public ScoreboardSlot(Transform slot)
    {
        this.isEmpty = true;
        this.slot = slot;
        this.id = 0;
        this.gui = slot.GetComponent<Image>();
        this.txtName = gui.transform.Find("name").GetComponent<Text>();
        this.txtScore = gui.transform.Find("points").GetComponent<Text>();
        this.txtName.text = "empty";
        this.txtScore.text = "0";
    }

    public virtual void addPlayer(string name, int id)
    {
        this.txtName.text = name;
        this.id = id;
        this.isEmpty = false;
    }

    public virtual void increaseScore()
    {
        // Parses the label, so any non-numeric text there makes this throw.
        int temp = int.Parse(txtScore.text);
        temp++;
        txtScore.text = temp.ToString();
    }

    public virtual void setInitialScore(int initScore)
    {
        this.txtScore.text = initScore.ToString();
    }

    public virtual string getName()
    {
        return this.txtName.text;
    }

    public virtual int getScore()
    {
        return int.Parse(this.txtScore.text);
    }

    public virtual void setColor(Color32 color)
    {
        this.gui.color = color;
    }

    public virtual void resetPoints()
    {
        this.txtScore.text = "0";
    }

    public virtual void resetSlot()
    {
        this.isEmpty = true;
        this.id = 0;
        this.txtName.text = "empty";
        this.txtScore.text = "0";
    }

    public virtual void active(bool status)
    {
        slot.gameObject.SetActive(status);
    }

    public virtual bool isActive()
    {
        return slot.gameObject.activeSelf;
    }

    public virtual void setPosition(int posY)
    {
        this.gui.rectTransform.anchoredPosition = new Vector2(this.gui.rectTransform.anchoredPosition.x, 
            posY);
    }

    public virtual int getYPosition()
    {
        // The cast truncates, so a y of 12.7 reads as 12.
        return (int)this.gui.rectTransform.anchoredPosition.y;
    }

    public virtual void setNextPosition(int pos)
    {
        this.nextPosition = pos;
    }

    public virtual int getNextPosition()
    {
        return this.nextPosition;
    }

    public virtual void animation()
    {
        float posYslot = gui.rectTransform.anchoredPosition.y;
        // Each call covers part of the remaining gap: with deltaTime 0.02 the factor is 0.3, so
        // moving from y 0 toward 100 gives 30, then 51.
        posYslot = Mathf.Lerp(posYslot, nextPosition, 15 * Time.deltaTime);
        this.gui.rectTransform.anchoredPosition = new Vector2(this.gui.rectTransform.anchoredPosition.x,
            posYslot);
        return;
    }
}
