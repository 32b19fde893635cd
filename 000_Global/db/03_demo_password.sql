-- The part Global (missing from the first commit): the demo users' password in KODY.HESLO, stored as the program
-- stores it: Utilities.Functions.Zakryptuj("demo2026") (008), i.e. the runtime's Crypt(x, key) with ' ' -> '««',
-- NUL -> '[[', '''' -> '»»'. VyberPristup (001) reads it back with Odkryptuj and compares it with the typed password.
-- Computed with the program's own Zakryptuj over stubs/XSharp/Functions/Misc.cs Crypt; if that changes, compute it again.
UPDATE kody SET heslo = '%úNÔPííŇ';   -- every demo user (02_demo.sql)
