/*
 * Checks that ListViewItemComparer sorts by column, that both random code generators give digits,
 * and that DES decrypts only with its own key.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using PBX;
using Xunit;

public class ToolTests
{
  [Fact]
  public void ComparerSortsListViewByColumn()
  {
    ListView view = new ListView();
    view.CreateControl();
    view.Items.Add(new ListViewItem(new[] { "1", "b" }));
    view.Items.Add(new ListViewItem(new[] { "2", "c" }));
    view.Items.Add(new ListViewItem(new[] { "3", "a" }));
    // Column 1 holds b, c, a, so ascending gives a, b, c with texts 3, 1, 2, and descending gives
    // 2, 1, 3.
    view.ListViewItemSorter = new ListViewItemComparer(1, SortOrder.Ascending);
    Assert.Equal("312", string.Concat(view.Items.Cast<ListViewItem>().Select(x => x.Text)));
    view.ListViewItemSorter = new ListViewItemComparer(1, SortOrder.Descending);
    Assert.Equal("213", string.Concat(view.Items.Cast<ListViewItem>().Select(x => x.Text)));
  }

  [Fact]
  public void RandomCodesAreDigits()
  {
    // Per these patterns, GetRandom4 yields six digits with no leading zero and GetRandom any six
    // digits.
    Assert.Matches("^[1-9][0-9]{5}$", Tool.GetRandom4(0, 10, 6));
    Assert.Matches("^[0-9]{6}$", ToolsForm.GetRandom(0, 10, 6));
  }

  [Fact]
  public void DesRoundTripsWithItsKeyOnly()
  {
    string cipher = ToolsForm.Encrypt("呼叫中心", "12345678");
    Assert.Equal("呼叫中心", ToolsForm.Decrypt(cipher, "12345678"));
    // ThrowsAny also accepts subclasses of CryptographicException.
    Assert.ThrowsAny<System.Security.Cryptography.CryptographicException>(() => ToolsForm.Decrypt(cipher, "87654321"));
    Assert.Throws<ArgumentOutOfRangeException>(() => ToolsForm.Encrypt("呼叫中心", "1234"));
  }
}
