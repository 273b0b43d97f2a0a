/*
 * Collects messages in insertion order while also filing each under its severity. Callers can
 * check HasError, HasWarning or HasInformation and read the per-severity lists. Add keeps both
 * collections in step, and Error, Warn and Info are shortcuts that build the Message first.
 * ToString renders every message in the order it was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DentalObjects.Utils
{
	public class InMemoryLog<T>
	{
		private List<Message<T>> _messages = new List<Message<T>>();
		/// <summary>
		/// Only these three severities are pre-seeded, so Add with any other severity throws
		/// KeyNotFoundException from the dictionary indexer.
		/// </summary>
		private Dictionary<MessageSeverity, List<Message<T>>> _bySeverity = new Dictionary<MessageSeverity, List<Message<T>>>()
		{
			{ MessageSeverity.Error, new List<Message<T>>() },
			{ MessageSeverity.Warning, new List<Message<T>>() },
			{ MessageSeverity.Information, new List<Message<T>>() }
		};

		/// <summary>
		/// Returns the internal list itself. Items added to it directly skip _messages and so do
		/// not appear in ToString.
		/// </summary>
		public IList<Message<T>> Errors
		{
			get
			{
				return _bySeverity[MessageSeverity.Error];
			}
		}

		public IList<Message<T>> Warnings
		{
			get
			{
				return _bySeverity[MessageSeverity.Warning];
			}
		}

		public IList<Message<T>> Information
		{
			get
			{
				return _bySeverity[MessageSeverity.Information];
			}
		}

		public bool HasError => Errors.Count > 0;
		public bool HasWarning => Warnings.Count > 0;
		public bool HasInformation => Information.Count > 0;

		/// <summary>
		/// Writes to both collections, so ToString and the severity lists see the same messages.
		/// </summary>
		public void Add(Message<T> message)
		{
			_messages.Add(message);
			_bySeverity[message.Severity].Add(message);
		}

		public void Error(string message)
		{
			this.Add(new Message<T>(MessageSeverity.Error, message));
		}

		public void Error(string message, T meta)
		{
			this.Add(new Message<T>(MessageSeverity.Error, message, meta));
		}

		public void Warn(string message)
		{
			this.Add(new Message<T>(MessageSeverity.Warning, message));
		}

		public void Warn(string message, T meta)
		{
			this.Add(new Message<T>(MessageSeverity.Warning, message, meta));
		}

		public void Info(string message)
		{
			this.Add(new Message<T>(MessageSeverity.Information, message));
		}

		public void Info(string message, T meta)
		{
			this.Add(new Message<T>(MessageSeverity.Information, message, meta));
		}

		public override string ToString()
		{
			return ToString(false);
		}

		/// <summary>
		/// Messages are joined with newlines. With includeSeverity true, each line is the
		/// translated "&lt;Severity&gt;.Title" text, then ": ", then the message text.
		/// </summary>
		public string ToString(bool includeSeverity)
		{
			return string.Join(Environment.NewLine, _messages.Select(msg => msg.ToString(includeSeverity)));
		}
	}
}
