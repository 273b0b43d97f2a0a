/*
 * Collects XML schema validation problems for a work parameters document. The caller adds one
 * WorkParamsValidationProblem for each warning or error to Items, then throws the exception if any
 * were added. Message is built each time it is read, from every problem's type, text and context.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DataAccess.Model
{
  public class WorkParamsValidationException : Exception
  {
    private readonly List<WorkParamsValidationProblem> _items;

    public WorkParamsValidationException()
    {
      _items = new List<WorkParamsValidationProblem>();
    }

    public List<WorkParamsValidationProblem> Items
    {
      get { return _items; }
    }

    public override string Message
    {
      get
      {
        // A context longer than 300 characters is cut to its first 300 characters plus "...", so a
        // 450-character context becomes 303 characters.
        Func<string, string> shortenContext = context => context.Length <= 300 ? context : context.Substring(0, 300) + "...";
        // Problems are separated by three line breaks.
        return "One or more validation errors occurred in material configuration:" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine + Environment.NewLine + Environment.NewLine, Items.Select(item => item.Type + ": " + item.Message + Environment.NewLine + Environment.NewLine + "Context:" + Environment.NewLine + shortenContext(item.Context)));
      }
    }

    public class WorkParamsValidationProblem
    {
      private readonly ProblemType _type;
      private readonly string _message;
      private readonly string _context;

      public WorkParamsValidationProblem(ProblemType type, string message, string context)
      {
        _type = type;
        _message = message;
        _context = context;
      }

      public ProblemType Type { get { return _type; } }

      public string Message { get { return _message; } }

      public string Context { get { return _context; } }

      public enum ProblemType
      {
        Warning,
        Error
      }
    }
  }
}
