using CplClient;

namespace Devices.CPLClientDotNet
{
	/// <summary>
	/// a plain float parameter value
	/// </summary>
	public struct Float
	{
		float	value;

		public Float(float v)
		{
			value = v;
		}

		public static explicit operator float(Float val)
		{
			return val.value;
		}
	}

	/// <summary>
	/// a video level in IRE units
	/// </summary>
	public struct IRE
	{
		float	value;

		public IRE(float v)
		{
			value = v;
		}

		public static explicit operator float(IRE val)
		{
			return val.value;
		}
	}

	/// <summary>
	/// a percentage (0 to 200)
	/// </summary>
	public struct Percent
	{
		float	value;

		public Percent(float v)
		{
			value = v;
		}

		public static explicit operator float(Percent val)
		{
			return val.value;
		}
	}

	/// <summary>
	/// a percentage (0 to 100)
	/// </summary>
	public struct SPercent
	{
		float	value;

		public SPercent(float v)
		{
			value = v;
		}

		public static explicit operator float(SPercent val)
		{
			return val.value;
		}
	}

	/// <summary>
	/// an angle in degrees
	/// </summary>
	public struct Degree
	{
		float	value;

		public Degree(float v)
		{
			value = v;
		}

		public static explicit operator float(Degree val)
		{
			return val.value;
		}
	}

	/// <summary>
	/// a duration in seconds, together with the field rate it is counted at
	/// </summary>
	public struct SecFrame
	{
		float				value;
		E_VideoFrameRate	lineRate;

		public SecFrame(float v, E_VideoFrameRate lineRate)
		{
			value = v;
			this.lineRate = lineRate;
		}

		/// <summary>
		/// field rate of the value
		/// </summary>
		public E_VideoFrameRate LineRate
		{
			get{return lineRate;}
		}

		public static explicit operator float(SecFrame val)
		{
			return val.value;
		}
	}

	/// <summary>
	/// a duration counted in fields, together with the field rate it is counted at
	/// </summary>
	public struct CycleSecFrame
	{
		int					value;
		E_VideoFrameRate	lineRate;

		public CycleSecFrame(int v, E_VideoFrameRate lineRate)
		{
			value = v;
			this.lineRate = lineRate;
		}

		/// <summary>
		/// field rate of the value; a method here, where SecFrame has a property
		/// </summary>
		public E_VideoFrameRate LineRate()
		{
			return lineRate;
		}

		public static explicit operator int(CycleSecFrame val)
		{
			return val.value;
		}
	}
}
