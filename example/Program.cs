/*
 * Drives the PBX helpers from the command line and prints each result. A Unix time, a text and an
 * 8-character key go through time conversion, GB2312/ISO-8859 transcoding, DES encryption, random
 * codes, list view sorting and both loggers.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using PBX;

class Program
{
  static void Main(string[] args)
  {
    // Fewer than three arguments prints usage and exits; a non-numeric or negative time makes
    // uint.Parse throw.
    if (args.Length < 3)
    {
      Console.WriteLine("usage: PBX.Example <unix time> <text> <8-character key>");
      return;
    }
    uint time_t = uint.Parse(args[0]);
    string text = args[1], key = args[2];

    DateTime time = ConvertTime.ToDateTime(time_t);
    Console.WriteLine("ToDateTime:    " + time);
    Console.WriteLine("ToTimeString:  " + ConvertTime.ToTimeString(time_t));
    Console.WriteLine("To_time_t:     " + ConvertTime.To_time_t(time));
    Console.WriteLine("Istime:        " + ConvertTime.Istime(text));

    string iso = MyCode.gb2312_iso8859(text);
    Console.WriteLine("gb2312_iso8859: " + iso);
    Console.WriteLine("iso8859_gb2312: " + MyCode.iso8859_gb2312(iso));

    // The key must be 8 characters; a 4-character key makes Encrypt throw
    // ArgumentOutOfRangeException.
    string cipher = ToolsForm.Encrypt(text, key);
    Console.WriteLine("Encrypt:       " + cipher);
    Console.WriteLine("Decrypt:       " + ToolsForm.Decrypt(cipher, key));

    Console.WriteLine("GetRandom4:    " + Tool.GetRandom4(0, 10, 6));
    Console.WriteLine("GetRandom:     " + ToolsForm.GetRandom(0, 10, 6));

    ListView view = new ListView();
    // Creates the native handle so that assigning ListViewItemSorter actually reorders the items.
    view.CreateControl();
    foreach (string word in text.Split(' '))
      view.Items.Add(word);
    foreach (SortOrder order in new[] { SortOrder.Ascending, SortOrder.Descending })
    {
      view.ListViewItemSorter = new ListViewItemComparer(0, order);
      Console.Write(order + ":");
      foreach (ListViewItem item in view.Items)
        Console.Write(" " + item.Text);
      Console.WriteLine();
    }

    Console.WriteLine("MyEnum.DBDB:   " + MyEnum.DBDB.GetType());

    ToolsForm.writeLogo("example ", text);
    FileLogger.writeLogo("example ", text);
    FileLogger.writeLogo(1, "example ", text);
    // Gives FileLogger time to write on its timer before close, since entries written after close
    // never reach the file.
    Thread.Sleep(3500);
    FileLogger.close();
    Console.WriteLine("log:           " + Path.GetFullPath(Path.Combine("log", "ServerLog" + DateTime.Now.ToString("yyyyMMdd") + ".txt")));
  }
}
