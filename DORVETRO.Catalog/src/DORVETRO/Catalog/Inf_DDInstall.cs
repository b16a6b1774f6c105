/*
 * Lists the DDInstall section name suffixes: none, ".nt", or ".nt" plus each architecture.
 */
using System.Collections.Generic;

namespace DORVETRO.Catalog
{
    partial class Inf
    {
        private static readonly List<string> _ddInstallSectionNameSuffixes = new List<string>
{
    "",             // Default section as is
    ".nt",
    ".ntx86",
    ".ntia64",
    ".ntamd64",
    ".ntarm",
    ".ntarm64"
};
    }
}
