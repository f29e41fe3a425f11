// Stand-in for macOS's Foundation, CoreGraphics and ObjCRuntime (Xamarin.Mac), which this machine does
// not have: only the types and members that MsgViewer calls, in plain .NET.
using System;

namespace Foundation
{
	public class NSObject : IDisposable
	{
		public NSObject()
		{
		}

		public NSObject(IntPtr handle)
		{
		}

		public virtual void AwakeFromNib()
		{
		}

		/// <summary>
		/// Does nothing here. Xamarin.Mac releases the native object.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public class NSString : NSObject
	{
		readonly string value;

		public NSString() : this("")
		{
		}

		public NSString(string value)
		{
			this.value = value;
		}

		public static explicit operator NSString(string value) => new NSString(value);

		public override string ToString() => value;
	}

	public class NSNotification : NSObject
	{
	}

	public class NSUrl : NSObject
	{
		public NSUrl(string path)
		{
			Path = path;
		}

		public string Path { get; }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class OutletAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class ActionAttribute : Attribute
	{
		public ActionAttribute(string selector)
		{
			Selector = selector;
		}

		public string Selector { get; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name)
		{
		}
	}
}

namespace CoreGraphics
{
	public struct CGRect
	{
		/// <summary>
		/// All four values are dropped, whereas CoreGraphics keeps them as origin and size.
		/// </summary>
		public CGRect(double x, double y, double width, double height)
		{
		}
	}
}

namespace ObjCRuntime
{
}
