/*
 * Holds a set of integer flags as a sparse bit mask: a sorted dictionary maps each 64-bit word
 * index (flag / 64) to that word's bits (flag % 64). Flags come in through the constructors,
 * SetFlag, SetFlags and the FlagList setter. They come out through GetFlags in ascending order,
 * which FlagList and ToString join with commas for display and for the XML attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Jaldalin.Base.Library
{
	/// <summary>
	/// Big<c>Num</c> defines a bit mask.
	/// </summary>
	[Serializable]
	public class BigNum
	{
		private const ulong one = 1;
		
		private SortedDictionary<uint, ulong> MyValue
		{
			get { return _MyValue; }
			set { _MyValue = value; }
		}
		private SortedDictionary<uint, ulong> _MyValue = new SortedDictionary<uint,ulong>();
		
		public BigNum() { }
		
		public BigNum( int value ) { SetFlag( value ); }

		public BigNum( string values ) { SetFlags( values ); }
		
		public BigNum( ICollection<int> values ) {SetFlags(values); }
		
		public override string ToString()
		{
			return FlagList;
		}
		
		public static BigNum operator | (BigNum bn1, BigNum bn2)
		{
			BigNum bnResult;
			
			bnResult = new BigNum(bn1.GetFlags());
			
			bnResult.SetFlags(bn2.GetFlags());
			
			return bnResult;
		}
		
		public static BigNum operator & (BigNum bn1, BigNum bn2)
		{
			BigNum bnResult = new BigNum();
			// Only words present in both operands whose intersection is non-zero are stored, so
			// the result holds no empty words.
			foreach( uint part in bn1.MyValue.Keys)
				if(bn2.MyValue.ContainsKey(part) && ((bn1.MyValue[part] & bn2.MyValue[part]) != 0))
					bnResult.MyValue[part] = bn1.MyValue[part] & bn2.MyValue[part];
			return bnResult;
		}
		
		
		/// <summary>
		/// True when this has no flags; otherwise false when other has none, else true only if
		/// every flag of other is also set here.
		/// </summary>
		public bool Includes(BigNum other)
		{
			List<int> part = GetFlags();
			if(part.Count == 0) return true;
			List<int> otherpart = other.GetFlags();
			if(otherpart.Count == 0) return false;
			foreach( int i in otherpart)
				if(!part.Contains(i)) return false;
			return true;
		}

		public void SetFlags( string values )
		{
			if ( values == string.Empty ) return;
			// A string such as "3,65" sets flags 3 and 65; int.Parse throws on any non-numeric
			// piece.
			string[] stringFlags = values.Split( ',' );
			foreach ( string stringFlag in stringFlags )
				SetFlag( int.Parse( stringFlag ) );
		}

		public List<int> GetFlags()
		{
			List<int> flags = new List<int>();
			foreach(uint part in MyValue.Keys)
			{
				ulong v = MyValue[part];
				for( int i = 0; i < 64; i++ )
				if(((v >> i) & 1) == 1)
					flags.Add(i + (int)(part * 64));
			}
			return flags;
		}

		public void SetFlag( int flag )
		{
			// Example: flag 65 gives word 1 and bit 1, so word 1 gains the value 2.
			uint indx = (uint) (flag/64);
			ulong v = (one << (flag % 64));
			if (MyValue.ContainsKey(indx))
			  MyValue[indx] |= v;
			else
			  MyValue.Add(indx, v);
		}

		public void SetFlags( ICollection<int> flags )
		{
			foreach ( int flag in flags )
				SetFlag( flag );
		}
		public static BigNum MakeBigNum( string numbers )
		{
			if (numbers == "-1") return null;
			return new BigNum( numbers );
		}
		
		[XmlAttribute()]
		public string FlagList
		{
			get
			{
				StringBuilder s = new StringBuilder();
				string t = "";
				foreach( int i in GetFlags())
				{
					s.Append(t + i.ToString());
					t = ",";
				}
				return s.ToString();
			}
			set { SetFlags( value ); }
		}
	}
}
