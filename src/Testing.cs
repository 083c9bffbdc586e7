/*
 * Holds editor test actions, each run from the component's context menu in the Inspector. Most of
 * them build default config objects in local lists, and some have empty bodies. Read, Read2 and
 * Read3 parse one binary layout. It is an int32 marker, two more int32 values, then a
 * length-prefixed string. The string is passed to MD5Code.Decode when the marker is 5, and Read
 * falls back to plain text otherwise.
 */
using Classes;
using Common;
using Howin;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 测试界面
/// </summary>
public class Testing : MonoBehaviour
{
    public string data = "";

    /// <summary>
    /// Absolute path shared by Read and Read3.
    /// </summary>
    string filePath = @"d:/test.txt";

    /// <summary>
    /// Inspector inputs for the test actions; in the code here only TestPickUpPet reads value2.
    /// </summary>
    public int value1;
    public int value2;

    [ContextMenu("添加物品value1-value2")]
    public void AddItem2() {
    }

    [ContextMenu("创建xml")]
    public void Create() {
    }

    [ContextMenu("设置GameData数据-value1-value2")]
    public void SetGameData() {
    }

    [ContextMenu("显示GameData数据")]
    public void GetGameData() {
    }

    [ContextMenu("显示Item数量")]
    public void ShowItemData() {
    }

    [ContextMenu("添加Item")]
    public void AddItem() {
    }

    [ContextMenu("拾取宠物(itemid)")]
    public void TestPickUpPet()
    {
        // value2 serves as the pet's item id for the event; the method only constructs the event.
        PickUpPetEvent pickUpEvent = new PickUpPetEvent(value2);
    }


    [ContextMenu("生成默认道具界面推荐配置")]
    public void CreatePropPageConfig() {
        // Builds three recommendation strings and three default PropPageConfig entries in local
        // lists.
        List<string> recommendCfg = new List<string>();
        recommendCfg.Add("11");
        recommendCfg.Add("22");
        recommendCfg.Add("33");

        List<PropPageConfig> configs = new List<PropPageConfig>();
        configs.Add(new PropPageConfig());
        configs.Add(new PropPageConfig());
        configs.Add(new PropPageConfig());
    }
    [ContextMenu("生成默认推送推荐配置")]
    public void CreateDefaultPushConfig() {
        List<PushMessage> messagesLst = new List<PushMessage>();
        messagesLst.Add(new PushMessage());
        messagesLst.Add(new PushMessage());
        messagesLst.Add(new PushMessage());
    }
    [ContextMenu("商店默认配置文件")]
    public void CreateDefaultShopCfg() {
        List<StoreItemModel> items = new List<StoreItemModel>();
        items.Add(new StoreItemModel());
        items.Add(new StoreItemModel());
    }

    [ContextMenu("跳过新手教学")]
    public void SetGuidFinish()
    {
        // PlayerPrefs keeps this flag across sessions; Unity writes it to disk on PlayerPrefs.Save
        // or on a normal application quit.
        PlayerPrefs.SetInt("IsTutorial", 1);
    }

    [ContextMenu("默认Vip配置文件")]
    public void CreateDefaultVIPMessage() {
        List<VipMessage> models = new List<VipMessage>();
        models.Add(new VipMessage());
        models.Add(new VipMessage());
    }

    [ContextMenu("默认关卡礼包配置文件")]
    public void CreateDeafultLevelGiftCfg() {
        List<LevelGiftItem> giftItems = new List<LevelGiftItem>();
        giftItems.Add(new LevelGiftItem());
        giftItems.Add(new LevelGiftItem());
        giftItems.Add(new LevelGiftItem());
    }

    [ContextMenu("设置关卡完成")]
    public void GiveStar()
    {
    }

    [ContextMenu("默认玩家升级经验配置")]
    public void CreateDefaultPlayerLevelExpCfg() {
        PlayerLevelExpsCfg levelCfg = new PlayerLevelExpsCfg();
        // Uses the underscore-separated format that PlayerLevelManager.LoadCfg splits, giving
        // thresholds 1, 2 and 3.
        levelCfg.exps = "1_2_3";
    }

    [ContextMenu("生成默认价格配置文件")]
    public void CreateDefaultPayConfig() {
    }

    [ContextMenu("生成默认人物配置文件")]
    public void CreateDefaultRoleAttrConfig() {
        List<RoleAttr> models = new List<RoleAttr>();
        models.Add(new RoleAttr());
        models.Add(new RoleAttr());
        models.Add(new RoleAttr());
    }

    [ContextMenu("生成默认加成配置文件")]
    public void CreateDefaultAdditioniCfg() {
        List<AdditionItem> models = new List<AdditionItem>();
        models.Add(new AdditionItem());
        models.Add(new AdditionItem());
        models.Add(new AdditionItem());
    }

    [ContextMenu("生成默认推送提示文件")]
    public void CreateDefaultPushNoticeConfig() {
        List<PushNotice> models = new List<PushNotice>();
        models.Add(new PushNotice());
        models.Add(new PushNotice());
        models.Add(new PushNotice());
    }

    [ContextMenu("写")]
    public void Write() {
        // Encodes a fixed string to UTF-8 bytes.
        byte[] datas = System.Text.Encoding.UTF8.GetBytes("这是一个测试文本");
    }

    [ContextMenu("写2")]
    public void Write2() {
    }

    [ContextMenu("读")]
    public void Read() {
        // Returns without logging anything when the file is missing.
        if (!System.IO.File.Exists(filePath)) {
            return;
        }

        System.IO.FileStream aFile = null;
        System.IO.StreamReader sr = null;
        System.IO.BinaryReader br = null;

        try {
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);

            // The file is opened as binary first, only to check for the marker.
            aFile = new System.IO.FileStream(filePath, System.IO.FileMode.Open);

            br = new System.IO.BinaryReader(aFile, System.Text.Encoding.UTF8);

            bool isEncrypt = false;

            string result = "";

            try {
                int type = br.ReadInt32();
                if (type == 5) {//标记确认已被加密过
                    isEncrypt = true;
                    // The two int32 values after the marker are read only to move past them.
                    br.ReadInt32();
                    br.ReadInt32();

                    // BinaryReader.ReadString reads a 7-bit encoded length prefix, then that many
                    // UTF-8 bytes.
                    result = br.ReadString();

                    result = MD5Code.Decode(result);
                }
            }
            catch (System.Exception ex) {
                // A file shorter than four bytes throws EndOfStreamException here. If a later read
                // fails, isEncrypt has already been set to true, so the plain-text fallback is
                // skipped and result stays empty.
                HowinLog.Error(filePath + "_____DecryptFile Error : " + ex.Message);
            }
            finally {
                // Closing both here frees the file before it is reopened below. The outer finally
                // closes them again, and closing an already closed stream is allowed.
                if (br != null) {
                    br.Close();
                }

                if (aFile != null) {
                    aFile.Close();
                }
            }

            if (!isEncrypt) {
                // Reopens from the start, so any bytes read during the marker check are read again
                // as text.
                aFile = new System.IO.FileStream(filePath, System.IO.FileMode.Open);

                sr = new System.IO.StreamReader(aFile);

                result = sr.ReadToEnd();
            }

            HowinLog.Log("result:" + result);
        }
        catch {
        }
        finally {
            if (sr != null) {
                sr.Close();
            }

            if (br != null) {
                br.Close();
            }

            if (aFile != null) {
                aFile.Close();
            }
        }

        // Logged after every run that gets past the existence check, including successful reads.
        HowinLog.Log("empty");
    }


    [ContextMenu("读3")]
    public void Read3() {
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);

        // There is no existence check here; FileMode.Open throws FileNotFoundException when the
        // file is absent.
        System.IO.FileStream fileStream = new System.IO.FileStream(filePath, System.IO.FileMode.Open);

        System.IO.BinaryReader br = new System.IO.BinaryReader(fileStream);

        // Follows the same layout without checking the marker, logging each value.
        HowinLog.Log("read 32:" + br.ReadInt32());
        HowinLog.Log("read 32:" + br.ReadInt32());
        HowinLog.Log("read 32:" + br.ReadInt32());
        HowinLog.Log("read string:" + br.ReadString());

        byte b = 0;
        // Reads up to the end of the stream, so the readers below are closed.
        while (br.BaseStream.Position < br.BaseStream.Length) {
            // Logs each byte left after the string, one per line.
            b = br.ReadByte();
            HowinLog.Log("b == " + b);
        }

        br.Close();

        fileStream.Close();
    }

    [ContextMenu("读2")]
    public void Read2() {
        System.IO.FileStream fs = System.IO.File.Open(@"C:\Users\devuser\AppData\LocalLow\DorteZa\abcdefg\XML\roleAttrs.xml", System.IO.FileMode.Open);
        // Reads the whole file into memory, then parses a copy held in a MemoryStream.
        byte[] myByte = new byte[fs.Length];
        fs.Read(myByte, 0, myByte.Length);

        System.IO.MemoryStream ms = new System.IO.MemoryStream();
        ms.Write(myByte, 0, myByte.Length);
        // Writing leaves the MemoryStream's position at its end. Without this seek back to 0, the
        // first ReadInt32 would throw EndOfStreamException.
        ms.Seek(0, System.IO.SeekOrigin.Begin);

        System.IO.BinaryReader br = new System.IO.BinaryReader(ms);

        try {
            string result = "";

            int type = br.ReadInt32();

            if (type == 5) {
                type = br.ReadInt32();
                type = br.ReadInt32();
                result = br.ReadString();
                result = MD5Code.Decode(result);

            }
        }
        catch (System.Exception exception) {
            HowinLog.Error("_____DecryptFile Error : " + exception.Message);
        }
        finally {
            // Closing the reader also closes the MemoryStream; the file stream is closed
            // separately.
            if (br != null)
                br.Close();
            if (fs != null)
                fs.Close();
        }
    }


    [ContextMenu("写1111111")]
    public void Wdddrite11111111()
    {
    }
}        
