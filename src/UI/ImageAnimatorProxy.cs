/*
 * Relays frame changes of animated images to registered listeners. It is a lazily created single
 * instance. Its constructor starts ImageAnimator on each animatable image from ImageManager,
 * tagging each image with its file name. On each frame event the frames are advanced, then the
 * listener list is copied under its lock and every listener is told the file name. Exceptions from
 * listeners are logged so the rest are still told.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Activity_Scheduler.UI
{
  class ImageAnimatorProxy
  {
    private static ImageAnimatorProxy sInstance;
    private List<IAnimationListener> listeners = new List<IAnimationListener>();
    private EventHandler animationEventHandler;

    /// <summary>
    /// If this is first read before ApplicationConfiguration has an instance, the object is built
    /// with no animations, and later reads return that same object.
    /// </summary>
    public static ImageAnimatorProxy Instance
    {
      get
      {
        if( sInstance == null )
        {
          sInstance = new ImageAnimatorProxy();
        }
        return sInstance;
      }
    }

    private ImageAnimatorProxy()
    {
      animationEventHandler = new EventHandler(OnFrameChanged);

      // Load all animated images
      if(!ApplicationConfiguration.InstanceExists )
      {
        return;
      }

      string[] files = ImageManager.Instance.GetImages();
      foreach( string file in files )
      {
        Image img = ImageManager.Instance.LoadImage(file);
        if( ImageAnimator.CanAnimate(img) )
        {
          // The file name kept in Tag is what listeners receive, so they can tell which image
          // moved.
          img.Tag = file;
          ImageAnimator.Animate(img, animationEventHandler);
        }
      }
    }

    public void Register(IAnimationListener listener)
    {
      // Registration locks the same list the frame handler copies, so the copy is never taken
      // half-changed; listeners are told from the copy, outside the lock.
      lock( listeners )
      {
        listeners.Add(listener);
      }
    }

    public void Unregister(IAnimationListener listener)
    {
      lock( listeners )
      {
        listeners.Remove(listener);
      }
    }

    private void OnFrameChanged(object obj, EventArgs args)
    {
      // Listeners get an empty string when no image came with the event, meaning all images
      // advanced.
      string file = "";
      Image sender;
      try
      {
        sender = (Image)obj;
        // Mono raises the event without its image, so every animated image moves on a frame.
        if( sender == null )
        {
          ImageAnimator.UpdateFrames();
        }
        else
        {
          ImageAnimator.UpdateFrames(sender);
          file = (string)sender.Tag;
        }
      }
      catch( InvalidOperationException )
      {
        return;
      }

      IAnimationListener[] current;
      lock( listeners )
      {
        current = listeners.ToArray();
      }
      foreach (IAnimationListener l in current)
      {
        try
        {
          l.FrameChanged(file);
        }
        catch( Exception e )
        {
          Log("  exception caught: " + e);
        }
      }
    }

    private void Log(string message)
    {
      System.Console.Out.WriteLine("ImageAnimatorProxy() - "+message);
      System.Console.Out.Flush();
    }
  }
}
