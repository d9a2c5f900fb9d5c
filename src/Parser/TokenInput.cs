/*
 * Turns the whole input string into a list of tokens up front and then serves them to the parser
 * through a movable position. Whitespace and other ignored tokens never enter the list. Consume
 * only advances the position, so callers check CanGet or IsAtEndOfInput before reading.
 */
using System;
using System.Collections;

namespace BelneVel.KRLDom.Parser
{
	/// <summary>
	/// Summary description for TokenInput.
	/// </summary>

	internal class TokenInput
	{
		private RegexScanner _scanner;
		private string _input;
		private int _pos;
		private ArrayList _tokens;

		public TokenInput(RegexScanner scanner, string input)
		{
			_scanner = scanner;
			_input = input;
			_pos = 0;
			Scan();
		}

		private void Scan()
		{
			_tokens = new ArrayList();

			int runningIndex = 0;
			while (runningIndex < _input.Length)
			{
				RegexNode token = _scanner.Scan(_input, runningIndex);
				if (token == null)
				{
					// Text that no rule matches stops the scan with an exception quoting at most
					// 16 characters from that point.
					string sample = _input.Substring(runningIndex, Math.Min(16, _input.Length - runningIndex));
					throw new Exception("Bad Token: " + sample);
				}
				if (!token.Rule.Ignore)
				{
					_tokens.Add(token);
				}
				runningIndex = runningIndex + token.Text.Length;
			}
		}

		public RegexNode CurrentToken
		{
			get
			{
				return GetToken(_pos);
			}
		}

		public RegexNode GetToken(int index)
		{
			return (RegexNode)_tokens[index];
		}
		public bool CanGet(int length)
		{
			// True when length tokens remain: with 4 tokens and _pos 3, CanGet(1) is true and
			// CanGet(2) is false.
			return (_pos + length <= _tokens.Count);
		}

		public bool IsAtEndOfInput
		{
			get
			{
				return (_pos >= _tokens.Count);
			}
		}
		public int Length
		{
			get
			{
				return _tokens.Count;
			}
		}
		public int Remaining
		{
			get
			{
				return _tokens.Count - _pos;
			}
		}

		public void Consume(int length)
		{
			_pos = _pos + length;
		}

		public int CurrentPosition
		{
			get
			{
				return _pos;
			}
		}

		public void SetPosition(int position)
		{
			_pos = position;
		}

		public void ResetPosition()
		{
			_pos = 0;
		}
	}
}
