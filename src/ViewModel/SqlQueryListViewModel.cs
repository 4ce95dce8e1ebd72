using System.Collections.Generic;
using System.Linq;
using JDELogAnalyzer.Model;

namespace JDELogAnalyzer.ViewModel
{
    /// <summary>
    /// The items of the SQL query list, in log order.
    /// </summary>
    public class SqlQueryListViewModel
    {
        public SqlQueryListViewModel(List<SqlQueryDataModel> sqlQueries)
        {
            SqlQueryListViewItemViewModels = sqlQueries.Select(sqlQuery => new SqlQueryListViewItemViewModel(sqlQuery)).ToList();
        }

        public List<SqlQueryListViewItemViewModel> SqlQueryListViewItemViewModels { get; }
    }

    /// <summary>
    /// One query in the list. ToString gives the query text, which is what copying puts on the
    /// clipboard.
    /// </summary>
    public class SqlQueryListViewItemViewModel
    {
        public SqlQueryListViewItemViewModel(SqlQueryDataModel sqlQuery)
        {
            SqlQuery = sqlQuery;
        }

        public SqlQueryDataModel SqlQuery { get; }

        public override string ToString()
        {
            return SqlQuery.Text;
        }
    }
}
