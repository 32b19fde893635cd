-- The part Global (missing from the first commit): the demo user's password in KODY.HESLO, stored as the program
-- stores it: Utilities.Functions.Zakryptuj("demo2026") (008), i.e. the runtime's Crypt(x, key) with ' ' -> '««',
-- NUL -> '[[', '''' -> '»»'. VyberPristup (001) reads it back with Odkryptuj and compares it with the typed password.
-- Computed with stubs/XSharp/Functions/Misc.cs Crypt; if that changes, compute it again (see /tmp/dap/readme-vosql.md).
UPDATE kody SET heslo = 'e|qz««/>««' WHERE kod = 'demo';
