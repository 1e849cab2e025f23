using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// This Class is provided to, for example, draw the amount to hit or the amount of points obtained in skill.
/// You can use it by copying the number images (0-9) created in photoshop to Resources directory.
/// </summary>
public class Custom_BitmapNumber : MonoBehaviour
{

    public List<Image> numbers; //num for Image objects
    public Sprite[] Sprites_num; //num for loadAll(Resources img)
    /// <summary>
    /// You need Resources Path
    /// Example : "Image/UI/Num/PlayerInfo_Nums/
    /// Caution : Limit_5 "Resources/Image/UI/Num/PlayerInfo_Nums/" this is deleted
    /// </summary>
    public string Resources_path;

    private bool loaded;
    private int numValue = -1;

    void Awake()
    {
        foreach (Transform t in transform)
        {
            t.gameObject.SetActive(true);
        }
        numbers = new List<Image>(GetComponentsInChildren<Image>());
        if (numbers[0].gameObject.Equals(this.gameObject))
        {
            numbers.Remove(numbers[0]);
        }
        //Caution!! if you put path that has no strings of number, you must insert your file name also.(ex Resources_path = "images/playerInfo_num/playerinfo_00");
        Reset_Resources(this.Resources_path);
    }

    public void Reset_Resources(string path)
    {
        Resources_path = path;
        if (string.IsNullOrEmpty(Resources_path))
        {
            Debug.Log("Custom_BitmapNumber.Reset_Resources() : Resource path is null. I can't reset the sprites.");
            return;
        }
        Sprites_num = Resources.LoadAll<Sprite>(Resources_path);
        loaded = true;
        if (numValue > -1)
        {
            Set_Number(numValue);
        }
    }

    public void Set_Number(long num_old)
    {
        Set_Number((int)System.Math.Max(System.Math.Min(num_old, int.MaxValue), int.MinValue));
    }

    public void Set_Number(string num_old)
    {
        int num;
        if (int.TryParse(num_old, out num))
        {
            Set_Number(num);
        }
        else
        {
            Debug.LogError("Custom_BitmapNumber : Failed to conversion to int.");
        }
    }

    public int Number_Count(int num)
    {
        List<char> nums = new List<char>(num.ToString().ToCharArray());
        return nums.Count;
    }

    public void Set_Number(int num)
    {
        if (num < 0)
        {
            num = 0;
        }
        if (!loaded)
        {
            numValue = num;
            return;
        }
        List<char> nums = new List<char>(num.ToString().ToCharArray());

        if (num >= Mathf.Pow(10.0f, (float)this.numbers.Count))
        {
            for (int idx = 0; idx < nums.Count; idx++)
            {
                nums[idx] = '9';
            }
        }
        this.Set_Image(nums);
    }

    private void Set_Image(List<char> nums)
    {
        for (int idx = 0; idx < this.numbers.Count; idx++)
        {
            if (idx < nums.Count)
            {
                numbers[idx].sprite = Sprites_num[int.Parse(nums[idx].ToString())];
            }
            numbers[idx].gameObject.SetActive(idx < nums.Count);
        }
    }
}
