/*
 * Contract for the guess UI: open the shop, read a local user id, get or request a guess result
 * from a server, grant the big reward and send an email.
 */
using UnityEngine;

public interface UIGuessInf
{
    void OpenShop(int itemId);
    string GetUserIdFromLocal();
    bool GetGuessResultFromServer(int guessConfigId);
    void ConnectServerToGetGuessResult(string userid, int guessConfigId);
    void DoGetBigReward();
    void SendEmailToPlayer();
}
