/*
 * Rolls one reward when the card starts and has RewardStage draw it. Range(0, 100) above 95 means
 * 96 to 99, a 4% chance of Life; otherwise Range(0, 4) gives 0 to 3, Nothing through Score.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCard : MonoBehaviour
{
    public IReward reward;
    public Vector3 destination;
    public Vector3 root;
    void Start() 
    {
        int random = Random.Range(0, 4);
        bool isRare = Random.Range(0, 100) > 95 ? true : false;
        if(isRare){
            reward = IReward.Life;
        }else
        reward = (IReward)random;
        RewardStage.instance.Render(GetComponent<Image>(), reward);
    }

    
}
