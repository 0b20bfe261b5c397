using System.Runtime.ExceptionServices;
using System.Security;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace T2Controls
{
  public class EvdariaImages : UserControl
  {
    private ImageList imageList1;
    private IContainer components;

    public static int CheckedIdx = 0;
    public static int UnCheckedIdx = 1;
    public static int CheckedDisabledIdx = 2;
    public static int UnCheckedDisabledIdx = 3;

    public EvdariaImages()
    {
      try
      {
        InitializeComponent();
      }
      catch
      {
        Dispose(true);
        throw;
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        try
        {
          DisposeComponents();
        }
        finally
        {
          base.Dispose(true);
        }
      else
        base.Dispose(false);
    }

    private void DisposeComponents()
    {
      if (components == null)
        return;
      components.Dispose();
    }

    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (EvdariaImages));
      imageList1 = new ImageList(components);
      SuspendLayout();
      imageList1.Images.AddRange(DrawCheckBoxImages());
      imageList1.TransparentColor = Color.Transparent;
      imageList1.Images.SetKeyName(0, "Checked.png");
      imageList1.Images.SetKeyName(1, "UnChecked.png");
      imageList1.Images.SetKeyName(2, "CheckedDisabled.png");
      imageList1.Images.SetKeyName(3, "UnCheckedDisabled.png");
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      Name = "EvdariaImages";
      ResumeLayout(false);
    }

    /// <summary>
    /// The check box images, in index order: checked, unchecked, checked disabled, unchecked
    /// disabled.
    /// </summary>
    private static Image[] DrawCheckBoxImages()
    {
      Image[] images = new Image[4];
      for (int i = 0; i < images.Length; i++)
      {
        bool enabled = i < 2;
        Bitmap bmp = new Bitmap(16, 16);
        using (Graphics g = Graphics.FromImage(bmp))
        using (Pen pen = new Pen(enabled ? Color.Black : Color.Gray))
        using (Pen tick = new Pen(enabled ? Color.Black : Color.Gray, 2))
        {
          g.FillRectangle(enabled ? Brushes.White : SystemBrushes.Control, 1, 1, 12, 12);
          g.DrawRectangle(pen, 1, 1, 12, 12);
          if (i % 2 == 0)
            g.DrawLines(tick, new Point[] { new Point(4, 7), new Point(6, 10), new Point(11, 4) });
        }
        images[i] = bmp;
      }
      return images;
    }

    public ImageList EvdariaImageList
    {
      get
      {
        return imageList1;
      }
    }
  }
}
