/*
 * Turns a parameter's flat list of dependent parameters into a nested tree. Entries at depth 0
 * become roots, and a recursive descent attaches, under each node, the entries that name it as
 * their parent and sit exactly one level deeper. Nodes keep the order of the flat list.
 */
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public static class AToothWorkParameterTreeExtensions
    {
        public static IEnumerable<DependentToothParameterTree> GetDependentParametersAsTree(this AToothWorkParameter parameter)
        {
            var list = new List<DependentToothParameterTree>();
            var root = parameter.DependentParameterList.Where(p => p.Depth == 0);
            foreach (var param in root)
            {
                var el = new DependentToothParameterTree(param);
                list.Add(el);
                parameter.ProceedChildren(param, el);
            }
            return list;
        }

        private static void ProceedChildren(this AToothWorkParameter parameter, TextualDependentToothWorkParameter param, DependentToothParameterTree parent)
        {
            // A non-root entry whose parent reference matches no short name, or whose depth skips
            // a level, is left out of the tree.
            var children = parameter.DependentParameterList.Where(p => p.ParentParamReference == param.ShortName && p.Depth == param.Depth + 1);
            foreach (var prm in children)
            {
                var el = new DependentToothParameterTree(prm);
                parent.Children.Add(el);
                parameter.ProceedChildren(prm, el);
            }
        }
    }
}
