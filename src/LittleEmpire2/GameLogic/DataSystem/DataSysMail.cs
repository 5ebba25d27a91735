/*
 * Keeps the mail list as id and flag pairs sorted by id, with a lazily computed MD5 checksum of
 * it, and defines plain row classes for mail and battle report entries. SetMailList replaces the
 * pairs and drops the cached checksum, and the next read of MailListChecksum rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LBE;
using System.Security.Cryptography;
using view;

namespace LittleEmpire2.GameLogic.DataSystem
{

  public class DataSysMail : DataSys
  {
    public struct MailListItemStruct
    {
      public long MailID;
      public long Flag;

      public MailListItemStruct(long mailID, long flag)
      {
        this.MailID = mailID;
        this.Flag = flag;
      }
    }

    public enum BattleResult
    {
      Win,
      Lost
    }
    /// <summary>
    /// Null means the checksum must be computed again from mailList.
    /// </summary>
    private byte[] mailListChecksum;
    private List<MailListItemStruct> mailList = new List<MailListItemStruct>();

    public DataSysMail(int id)
      : base(id)
    {
    }

    public byte[] MailListChecksum
    {
      get
      {
        if (this.mailListChecksum == null)
        {
          this.mailListChecksum = this.CalculateListChecksum();
        }
        return this.mailListChecksum;
      }
    }

    public void SetMailList(List<int> list)
    {
      this.mailList.Clear();
      // The input is a flat list of alternating id and flag, so its length must be even, or list[i
      // + 1] goes out of range. Example: [7,0,3,1] becomes (7,0),(3,1).
      for (int i = 0; i < list.Count; i += 2)
      {
        this.mailList.Add(new MailListItemStruct(list[i], list[i + 1]));
      }
      // Sorting by id makes the checksum independent of the order in which the server sent the
      // pairs, so the example becomes (3,1),(7,0).
      this.mailList = this.mailList.OrderBy(item => item.MailID).ToList();
      this.mailListChecksum = null;
    }

    private byte[] CalculateListChecksum()
    {
      StringBuilder sb = new StringBuilder();
      if (this.mailList.Count > 0)
      {
        // The pairs are joined as "id_flag_id_flag", for example "3_1_7_0". An empty list hashes
        // the empty string.
        sb.Append(this.mailList[0].MailID).Append("_").Append(this.mailList[0].Flag);
      }
      for (int i = 1; i < this.mailList.Count; i++)
      {
        sb.Append("_").Append(this.mailList[i].MailID).Append("_").Append(this.mailList[i].Flag);
      }

      MD5 md5Hash = new MD5CryptoServiceProvider();
      // Returns the 16-byte MD5 of the ASCII text.
      return md5Hash.ComputeHash(Encoding.ASCII.GetBytes(sb.ToString()));
    }

    /// <summary>
    /// Data for one mail row; it is not linked to mailList.
    /// </summary>
    public class MailData
    {
      public MailData(String title, String sender, bool isRead, bool hasAttachment, bool isFavorite, DateTime sendTime)
      {
        this.Title = title;
        this.Sender = sender;
        this.IsRead = isRead;
        this.IsFavorite = isFavorite;
        this.HasAttachment = hasAttachment;
        this.SendTime = sendTime;
      }

      public string Title
      {
        get;
        set;
      }

      public string Sender
      {
        get;
        set;
      }

      public bool IsRead
      {
        get;
        set;
      }

      public bool HasAttachment
      {
        get;
        set;
      }

      public bool IsFavorite
      {
        get;
        set;
      }

      public DateTime SendTime
      {
        get;
        set;
      }
    }

    public class ReportListItemData
    {
      public ReportListItemData(string name, string alliance, string location, int level, DateTime battleTime, BattleResult result, int score, bool isFriend, bool isFavorite)
      {
        this.Name = name;
        this.Alliance = alliance;
        this.Location = location;
        this.Level = level;
        this.BattleTime = battleTime;
        this.Result = result;
        this.Score = score;
        this.IsFriend = isFriend;
        this.IsFavorite = isFavorite;
      }

      public string Name
      {
        get;
        set;
      }

      public string Alliance
      {
        get;
        set;
      }

      public string Location
      {
        get;
        set;
      }

      public int Level
      {
        get;
        set;
      }

      public string LevelString
      {
        get
        {
          // Level 12 gives "LV 12".
          return "LV " + this.Level;
        }
      }

      public DateTime BattleTime
      {
        get;
        set;
      }

      public BattleResult Result
      {
        get;
        set;
      }

      public int Score
      {
        get;
        set;
      }

      public bool IsFriend
      {
        get;
        set;
      }

      public bool IsFavorite
      {
        get;
        set;
      }
    }

  }
}
