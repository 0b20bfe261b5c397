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
      IContainer container = components;
      if (container == null)
        return;
      container.Dispose();
    }

    private void InitializeComponent()
    {
      components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof (EvdariaImages));
      imageList1 = new ImageList(components);
      SuspendLayout();
      imageList1.ImageStream = (ImageListStreamer) resources.GetObject("imageList1.ImageStream");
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

    public ImageList EvdariaImageList
    {
      get
      {
        return imageList1;
      }
    }
  }
}
