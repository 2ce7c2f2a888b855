/*
 * Runs the reward screen. Start spawns five cards, and each card rolls its own reward. The stage
 * then flips the cards, slides them together, redeals the same rewards in random order and raises
 * the cards one at a time before setting AvaiableReward. SetReward applies a reward to the current
 * mode's saved data, and FlipAll reveals the cards and loads the level scene. Start reads
 * rewardMode from the PlayMode preference, and it names both the save file and the scene, so Start
 * must run before SetReward or FlipAll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Order matters: Render indexes rewardRender by this value, and RewardCard casts 0 to 3 straight
/// to these members.
/// </summary>
public enum IReward{
    Nothing, Shuffling, Hint, Score, Life
}

public class RewardStage : Singleton<RewardStage, MonoBehaviour>
{
    public Sprite[] rewardRender;
    
    [HideInInspector]
    public string rewardMode;
    [HideInInspector]
    public List<RewardCard> rewardCard;
    /// <summary>
    /// SetCard fills this pool and GetDestination draws from it without replacement, so the five
    /// rolled rewards are reshuffled among the cards.
    /// </summary>
    private List<IReward> cardReward = new List<IReward>();

    public bool AvaiableReward, unAvaiableReward;
    
    public void Render(Image sprite, IReward reward)
    {
        sprite.sprite = rewardRender[(int)reward];
    }

    public void SetReward(IReward reward){
        // Nothing, value 0, leaves the save file untouched.
        if(reward == 0)	return;

        SerializeGameData target = SerializeGameData.Parse(SerializeGameData.GetPath(rewardMode, FileType.Data));
        switch(reward){
            case IReward.Hint:
                // The int Random.Range excludes its upper bound, so at level 6 the range is
                // Range(1, 5), which adds 1 to 4 hints.
                target.hintTimes += Random.Range(1, 3 + Mathf.RoundToInt(target.level/3));
                break;
            case IReward.Score:
                // Adds 100 to 999 points, multiplied by the level.
                target.score += Random.Range(100,1000) * target.level;
                break;
            case IReward.Shuffling:
                // At level 10, level/5 is 2, so Range(1, 4) adds 1 to 3 shuffles.
                target.shufflingTimes += Random.Range(1, 2 + Mathf.RoundToInt(target.level/5));
                break;
            case IReward.Life:
                target.life += 1;
                break;
        }
        SerializeGameData.Write(SerializeGameData.GetPath(rewardMode, FileType.Data), target);
    }

    public IEnumerator FlipAll()
    {
        yield return new WaitForSeconds(0.25f);
        rewardCard.ForEach(card=>{
            card.GetComponentInParent<Animator>().SetTrigger("FlipIn");
        });
        yield return new WaitForSeconds(1.5f);

        // The next scene's name is the mode string followed by the saved level.
        SceneManager.LoadScene(rewardMode + SerializeGameData.GetLevel(rewardMode, FileType.Data));
    }
    
    IEnumerator Start() {
        rewardCard = new List<RewardCard>();
        rewardMode = PlayerPrefs.GetString("PlayMode","Arcade");

        GameObject reward = Resources.Load("reward") as GameObject;
        for(int i=0;i<5;i++){
            // The x passed to SetIndex grows by 2.5 per index, so the five clones are spaced 2.5
            // units apart under RewardUI.
            GameObject rewardClone = Instantiate(reward, reward.transform.position.SetIndex(reward.transform.position.x + i * 2.5f, Vector.X), 
                                                        Quaternion.identity, GameObject.Find("RewardUI").transform);
            rewardCard.Add(rewardClone.GetComponentInChildren<RewardCard>());
        }
        // This delay gives each new card's own Start time to roll its reward before SetCard copies
        // it into the pool.
        yield return new WaitForSeconds(0.25f);
        rewardCard.ForEach(card=>{
            SetCard(card);
        });
        yield return new WaitForSeconds(2);

        float t = 0;
        // t rises by 0.05 per step, so the slide takes 20 steps of at least 0.016 s each; the Lerp
        // starts from the current position and reaches the destination exactly when t reaches 1.
        while(t <1){
            t+= 0.05f;

            rewardCard.ForEach(card=>{
                card.transform.parent.transform.position = Vector3.Lerp(card.transform.parent.transform.position, card.destination, t);
            });
            yield return new WaitForSeconds(0.016f);
        }
        
        yield return new WaitForSeconds(0.25f);
        t = 0;

        rewardCard.ForEach(card=>{
            GetDestination(card);
        });

        rewardCard.ForEach(card=>{
            StartCoroutine(MoveUp(card));
        });
        yield return new WaitForSeconds(2f);
        AvaiableReward = true;
    }
    /// <summary>
    /// Shared by all MoveUp coroutines, so only one card rises at a time while the others wait
    /// frame by frame.
    /// </summary>
    bool moving;
    IEnumerator MoveUp(RewardCard card)
    {
        while(moving)   yield return null;
        moving = true; 
        float t = 0;
        while(t < 1)
        {
            t += 0.05f;
            card.transform.parent.transform.position = Vector3.Lerp(card.transform.parent.position, card.destination, t);
            yield return new WaitForSeconds(0.016f);
        }
        moving = false;
    }

    void GetDestination(RewardCard card)
    {
        int random = Random.Range(0, cardReward.Count);
        
        // The rise target is 4.5 units above root, the card's spawn position.
        card.destination = card.root.SetIndex(card.root.y + 4.5f, Vector.Y);
        card.reward = cardReward[random];
        Render(card.GetComponent<Image>(), card.reward);

        // Removing the drawn entry makes sure each pooled reward goes to only one card.
        cardReward.RemoveAt(random);
    }

    void SetCard(RewardCard card)
    {
        cardReward.Add(card.reward);
        card.GetComponentInParent<Animator>().SetTrigger("FlipOut");
        // SetIndex gets 0 for Vector.X to make the slide target, and root keeps the spawn position
        // for the later rise.
        card.destination = card.transform.parent.transform.position.SetIndex(0, Vector.X);
        card.root = card.transform.parent.transform.position;
    }
}
