using System;
using System.Collections.Generic;
using System.Text;
namespace Utils {
	/// <summary>
	/// A datatype representing a function mathematically.
	/// </summary>
	public class Function {
		/// <summary>
		/// Base class of all types of terms.
		/// </summary>
		public abstract class Term {

			/// <summary>
			/// Returns the value of the function term evaluated at the specified x coordinate.
			/// </summary>
			/// <param name="_x">The x coordinate to evaluate the function term.</param>
			/// <returns>Returns the value of the function term evaluated at the specified x coordinate.</returns>
			public abstract double Evaluate( double _x );


		} // End of class Term

		/// <summary>
		/// Represents a term of the form y = coefficient * (x ^ degree).
		/// </summary>
		public class Monomial : Term {
			public Monomial( int _degree, double _coefficient = 1.0 ) {
				this.Degree = _degree;
				this.Coefficient = _coefficient;
			}

			/// <summary>
			/// The degree of the monomial. This should be a zero or positive integer.
			/// </summary>
			public int Degree { get; set; }

			/// <summary>
			/// The coefficient to be multiplied to the monomial.
			/// </summary>
			public double Coefficient { get; set; }

			/// <summary>
			/// Math.Pow with a negative Degree still evaluates, e.g. degree -1 at x = 2 gives 0.5
			/// times the coefficient; at x = 0 it gives infinity.
			/// </summary>
			public override double Evaluate( double _x ) {
				return this.Coefficient * System.Math.Pow( _x, this.Degree );
			}

			public override string ToString() {
				return string.Format( "{0}x^{1}", this.Coefficient, this.Degree );
			}
		} // End of class Monomial

		/// <summary>
		/// Represents a term that calculates the sine of the x coordinate.
		/// </summary>
		public class Sine : Term {
			public Sine( double _amplitude, double _period, double _xOffset = 0.0 ) {
				this.Amplitude = _amplitude;
				this.Period = _period;
				this.XOffset = _xOffset;
			}

			/// <summary>
			/// The amplitude of the sine wave.
			/// </summary>
			public double Amplitude { get; set; }

			/// <summary>
			/// The period of the sine wave.
			/// </summary>
			public double Period { get; set; }

			/// <summary>
			/// The x coordinate offset of the sine wave.
			/// </summary>
			public double XOffset { get; set; }

			/// <summary>
			/// One full wave spans Period units of x, and XOffset is measured in periods, not x
			/// units: XOffset 0.25 shifts by a quarter wave. A Period of 0 yields infinity or NaN.
			/// </summary>
			public override double Evaluate( double _x ) {
				// sine function: Y = A * sin(2PI * (X / P + K))
				return this.Amplitude * System.Math.Sin( (_x / this.Period + XOffset) * 2.0 * System.Math.PI );
			}

			public override string ToString() {
				return string.Format( "{0} * sin((x / {1} + {2}) * 2PI)", this.Amplitude, this.Period, this.XOffset );
			}
		} // End of class Sine

		/// <summary>
		/// Represents a term of the form y = coefficient * base ^ (x * xScale + xOffset).
		/// </summary>
		public class Exponential : Term {
			public Exponential( double _base, double _coefficient = 1.0, double _xScale = 1.0, double _xOffset = 0.0 ) {
				this.Base = _base;
				this.Coefficient = _coefficient;
				this.XScale = _xScale;
				this.XOffset = _xOffset;
			}

			/// <summary>
			/// The base of the exponential term.
			/// </summary>
			public double Base { get; set; }

			/// <summary>
			/// The coefficient of the exponential term.
			/// </summary>
			public double Coefficient { get; set; }

			/// <summary>
			/// The scale on the x coordinate of the exponential term.
			/// </summary>
			public double XScale { get; set; }

			/// <summary>
			/// The offset of the x coordinate of the exponential term.
			/// </summary>
			public double XOffset { get; set; }

			/// <summary>
			/// Example: base 2, coefficient 3, scale 1, offset 1 at x = 2 gives 3 * 2^3 = 24.
			/// </summary>
			public override double Evaluate( double _x ) {
				return this.Coefficient * System.Math.Pow( this.Base, _x * this.XScale + this.XOffset );
			}

			public override string ToString() {
				// Arguments are indexed so the coefficient prints first even though Base is passed
				// first.
				return string.Format( "{1} * {0}^(x * {2} + {3})", this.Base, this.Coefficient, this.XScale, this.XOffset );
			}
		} // End of class Exponential

		/// <summary>
		/// Holds all the terms that make up the function.
		/// </summary>
		private List<Term> mListTerms = new List<Term>();

		/// <summary>
		/// Constructs the function object.
		/// </summary>
		public Function() {

		} // End of ctor

		/// <summary>
		/// Returns the terms that makes up the function.
		/// </summary>
		public List<Term> Terms { get { return this.mListTerms; } }

		/// <summary>
		/// Evaluates the function at the specified x coordinate and returns the result.
		/// </summary>
		/// <param name="_x">The x coordinate to evaluate the function.</param>
		/// <returns>Returns the result calculate by the function at the specified x coordinate.</returns>
		public double Evaluate( double _x ) {
			// An empty term list gives 0, so a new Function evaluates to zero everywhere.
			double result = 0.0;

			// Terms are summed in list order; the list is the live one exposed by Terms, so
			// callers add or remove terms directly.
			foreach( Term term in this.Terms ) {
				result += term.Evaluate( _x );

			} // End of foreach

			return result;
		} // End of method Evaluate

		/// <summary>
		/// Variation of the Evaluate() function that accepts and returns floats instead of doubles.
		/// For convenience.
		/// </summary>
		public float Evaluate( float _x ) {
			// The result is computed in double precision and only narrowed to float at the end.
			return (float)this.Evaluate( (double)_x );
		}

		public override string ToString() {
			var builder = new StringBuilder();
			// Terms are joined as a sum, e.g. "2x^1" and "3x^0" give "2x^1 + 3x^0".
			foreach( var term in this.Terms) {
				if( builder.Length > 0 ) builder.Append( " + " );
				builder.Append( term.ToString() );
			}
			return builder.ToString();
		} // End of method ToString

	} // End of class Function
} // End of namespace Utils
