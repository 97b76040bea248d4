/*
 * Hosts a Windows Forms user control inside WPF as the surface the playback engine draws on, and
 * forwards that control's size, move and paint events and the system's display-settings changes to
 * the PlaybackBuilder given at construction. Key-ups go first to the builder's shortcut callback;
 * keys it leaves unhandled, and mouse moves and clicks, reach the builder only when it is a
 * DiscPlayer. Each CreateNewRenderWindow call swaps in a fresh control, unhooking the previous one
 * and handing it back to the caller, while Dispose unhooks and disposes the current one and drops
 * the SystemEvents subscription.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using Microsoft.Win32;

namespace PlaybackLibrary
{
  /// <summary>
  /// The element of the WPF layout that hosts the window the playback engine draws into,
  /// and hands on to its PlaybackBuilder what happens to that window.
  /// </summary>
  internal class RenderingPanel : WindowsFormsHost
  {
    private readonly PlaybackBuilder playback;
    private UserControl renderWindow;

    public RenderingPanel(PlaybackBuilder playback)
    {
      this.playback = playback;
      // SystemEvents is static, so this subscription keeps the panel reachable until Dispose
      // removes it.
      SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
    }

    /// <summary>
    /// Hosts a new render window, with its handle created.
    /// </summary>
    /// <param name="old">The render window it replaces, or null.</param>
    /// <returns>The new render window.</returns>
    public UserControl CreateNewRenderWindow(out UserControl old)
    {
      old = renderWindow;
      // Old is null on the first call; unhooking stops a replaced window from still driving the
      // builder, and the caller decides what happens to it.
      if (old != null)
      {
        Unhook(old);
      }

      renderWindow = new UserControl();
      renderWindow.CreateControl();
      renderWindow.SizeChanged += RenderWindow_SizeChanged;
      renderWindow.Move += RenderWindow_Move;
      renderWindow.Paint += RenderWindow_Paint;
      renderWindow.KeyUp += RenderWindow_KeyUp;
      renderWindow.MouseMove += RenderWindow_MouseMove;
      renderWindow.MouseClick += RenderWindow_MouseClick;
      Child = renderWindow;
      return renderWindow;
    }

    /// <summary>
    /// Moves the panel from the panel that holds it, if any, to the given panel.
    /// </summary>
    public void MoveTo(System.Windows.Controls.Panel panel)
    {
      System.Windows.Controls.Panel current = Parent as System.Windows.Controls.Panel;
      // Parent is null, or not a Panel, when the panel is not held by one; then it is only added.
      if (current != null)
      {
        current.Children.Remove(this);
      }

      panel.Children.Add(this);
    }

    /// <summary>
    /// Gives the keyboard focus to the render window.
    /// </summary>
    public void SetFocus()
    {
      if (renderWindow != null)
      {
        renderWindow.Focus();
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
        if (renderWindow != null)
        {
          Unhook(renderWindow);
          // Child is cleared before the control is disposed so the host never holds a disposed
          // control.
          Child = null;
          renderWindow.Dispose();
          renderWindow = null;
        }
      }

      base.Dispose(disposing);
    }

    private void Unhook(UserControl window)
    {
      window.SizeChanged -= RenderWindow_SizeChanged;
      window.Move -= RenderWindow_Move;
      window.Paint -= RenderWindow_Paint;
      window.KeyUp -= RenderWindow_KeyUp;
      window.MouseMove -= RenderWindow_MouseMove;
      window.MouseClick -= RenderWindow_MouseClick;
    }

    private void RenderWindow_SizeChanged(object sender, EventArgs e)
    {
      // Uses the field rather than the sender; they are the same window because replaced windows
      // are unhooked.
      playback.DisplayArea = new Size(renderWindow.ClientSize.Width, renderWindow.ClientSize.Height);
      playback.NotifyResizeWindow();
    }

    private void RenderWindow_Move(object sender, EventArgs e)
    {
      playback.NotifyWindowMoved();
    }

    private void RenderWindow_Paint(object sender, PaintEventArgs e)
    {
      playback.NotifyRepaintWindow(renderWindow.Handle);
    }

    private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
    {
      playback.DisplayChanged();
    }

    private void RenderWindow_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
    {
      Key key = KeyInterop.KeyFromVirtualKey((int)e.KeyCode);
      // A true result from the callback means the key was consumed, so the player gets nothing.
      Func<object, bool> shortcut = playback.ShortcutCallback;
      if (shortcut != null && shortcut(key))
      {
        return;
      }

      DiscPlayer discPlayer = playback as DiscPlayer;
      if (discPlayer != null)
      {
        discPlayer.SendKeyboardEvent(false, key);
      }
    }

    private void RenderWindow_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      SendMouseEvent(MouseEvent.MouseMove, e);
    }

    private void RenderWindow_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
    {
#pragma warning disable 618
      // Warning 618 is the obsolete-member warning, raised here by MouseEvent.MouseClick.
      SendMouseEvent(MouseEvent.MouseClick, e);
#pragma warning restore 618
    }

    private void SendMouseEvent(MouseEvent mouseEvent, System.Windows.Forms.MouseEventArgs e)
    {
      DiscPlayer discPlayer = playback as DiscPlayer;
      if (discPlayer != null)
      {
        // Coordinates are client pixels of the render window, so a click 10 pixels right and 5
        // down from its top-left sends (10, 5).
        discPlayer.SendMouseEvent(new MouseEventParameter { position = new Point(e.X, e.Y), mouseEvent = mouseEvent });
      }
    }
  }
}
