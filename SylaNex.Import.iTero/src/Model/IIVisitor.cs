/*
 * Declares a generic contract for receiving a whole sequence of items in one call.
 */
using System.Collections.Generic;

namespace SylaNex.Import.iTero.Model
{
  public interface IIVisitor<T>
  {
    void Visit(IEnumerable<T> items);
  }
}
