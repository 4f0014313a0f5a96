/*
 * Shows a reward amount with a leading plus, so "5" becomes "+5".
 */
using UnityEngine;
using UnityEngine.UI;

public class Window_HintReward : MonoBehaviour
{
    public Text amount;

    public void SetRewardAmount(string setreward)
    {
        amount.text = "+"+setreward;
    }
}
