/*
 * Holds sixty process-wide __Usual slots and two routines that read or write shared globals.
 * IBANgen turns a domestic account string of the form prefix-number/bank into an IBAN using the
 * ISO 13616 mod-97 check. It reports every rejected input through OZT and returns an empty string.
 * MyMassign is a setter keyed by a name string: it routes the value to an A_PUB element, to one of
 * the named globals, to one of the PUBn slots below, or to the runtime's MAssign. IBANgen stores
 * its result in G_IbanGen, which MyMassign can also overwrite by name, and it writes a trace when
 * G_MONITOR is set.
 */
using System;
using XSharp;
using XSharp.Internal;
using static XSharp.Core.Functions;
using static XSharp.RT.Functions;
using static Global.Functions;
using static Utilities.Functions;

namespace TALMELOR
{
    public static partial class Functions
    {
        /// <summary>
        /// These are the slots PUB1 to PUB60, each written by MyMassign when the name contains
        /// "PUB" followed by the slot number; they hold whatever __Usual value was passed, with no
        /// type check.
        /// </summary>
        public static __Usual PublicVariable1;
        public static __Usual PublicVariable10;
        /// <summary>
        /// LandValue, BuildingValue and ApartmentValue are slots 11, 12 and 13 in MyMassign's
        /// switch, so names containing PUB11, PUB12 and PUB13 land here.
        /// </summary>
        public static __Usual LandValue;
        public static __Usual BuildingValue;
        public static __Usual ApartmentValue;
        public static __Usual PublicVariable14;
        public static __Usual PublicVariable15;
        public static __Usual PublicVariable16;
        public static __Usual PublicVariable17;
        public static __Usual PublicVariable18;
        public static __Usual PublicVariable19;
        public static __Usual PublicVariable2;
        public static __Usual PublicVariable20;
        public static __Usual PublicVariable21;
        public static __Usual PublicVariable22;
        public static __Usual PublicVariable23;
        public static __Usual PublicVariable24;
        public static __Usual PublicVariable25;
        public static __Usual PublicVariable26;
        public static __Usual PublicVariable27;
        public static __Usual PublicVariable28;
        public static __Usual PublicVariable29;
        public static __Usual PublicVariable3;
        public static __Usual PublicVariable30;
        public static __Usual PublicVariable31;
        public static __Usual PublicVariable32;
        public static __Usual PublicVariable33;
        public static __Usual PublicVariable34;
        public static __Usual PublicVariable35;
        public static __Usual PublicVariable36;
        public static __Usual PublicVariable37;
        public static __Usual PublicVariable38;
        public static __Usual PublicVariable39;
        public static __Usual PublicVariable4;
        public static __Usual PublicVariable40;
        /// <summary>
        /// FirstTestValue is slot 41 in MyMassign's switch.
        /// </summary>
        public static __Usual FirstTestValue;
        public static __Usual PublicVariable42;
        /// <summary>
        /// PubTextSecond is slot 43 in MyMassign's switch.
        /// </summary>
        public static __Usual PubTextSecond;
        public static __Usual PublicVariable44;
        public static __Usual PublicVariable45;
        public static __Usual PublicVariable46;
        public static __Usual PublicVariable47;
        public static __Usual PublicVariable48;
        public static __Usual PublicVariable49;
        public static __Usual PublicVariable5;
        public static __Usual PublicVariable50;
        public static __Usual PublicVariable51;
        public static __Usual PublicVariable52;
        public static __Usual PublicVariable53;
        public static __Usual PublicVariable54;
        public static __Usual PublicVariable55;
        public static __Usual PublicVariable56;
        public static __Usual PublicVariable57;
        public static __Usual PublicVariable58;
        public static __Usual PublicVariable59;
        public static __Usual PublicVariable6;
        public static __Usual PublicVariable60;
        public static __Usual PublicVariable7;
        public static __Usual PublicVariable8;
        public static __Usual PublicVariable9;

        /// <summary>
        /// Vytvori IBAN z cisla uctu v tvare predcislie-cislo/kod banky.
        /// </summary>
        /// <param name="sUcet">Cislo uctu.</param>
        /// <param name="sKrajina">Kod krajiny.</param>
        /// <returns>IBAN, pri chybe prazdny retazec.</returns>
        public static String IBANgen(String sUcet, String sKrajina)
        {
            String sKtoStr = "";
            String sBackStr1, sBackStr3;
            int iStart;
            String sResult;
            String szMod97;
            String sTransitnyUcet;
            String sIban;

            // Spaces are removed anywhere in the input, not only at the ends, so "19 - 123456789 /
            // 0200" is read the same as "19-123456789/0200".
            sBackStr1 = AllTrim(StrTran(sUcet, " ", ""));

            // Predcislie uctu
            if (At("-", sBackStr1) != 0)
            {
                // At and SubStr are 1-based, so this takes the text before the first "-": for
                // "19-123456789/0200", At gives 3 and the prefix is "19", and the rest becomes
                // "123456789/0200".
                sKtoStr = SubStr(sBackStr1, 1, At("-", sBackStr1) - 1u);
                // A prefix longer than six characters is rejected before padding, because the pad
                // count 6 - length would otherwise go negative.
                if (Len(sKtoStr) > 6)
                {
                    OZT("Chyba", "Predčíslie účtu má nesprávnu dĺžku - " + sKtoStr + " (" + Str(Len(sKtoStr)) + ")");
                    return "";
                }
                // Left-pads the prefix with zeros to exactly six characters, for example "19"
                // becomes "000019"; an empty prefix from a leading "-" becomes "000000".
                sKtoStr = Replicate("0", (uint)(6 - (int)Len(sKtoStr))) + sKtoStr;
                sBackStr1 = SubStr(sBackStr1, At("-", sBackStr1) + 1u);
            }
            else
            {
                // Without a "-", the prefix is all zeros and the whole string is treated as
                // number/bank.
                sKtoStr = Replicate("0", 6);
            }

            if (Len(sKtoStr) != 6)
            {
                OZT("Chyba", "Predčíslie účtu má nesprávnu dĺžku - " + sKtoStr + " (" + Str(Len(sKtoStr)) + ")");
                return "";
            }

            // kod banky
            if (At("/", sBackStr1) != 0)
            {
                // The bank code is everything after the first "/", and it must be exactly four
                // characters; unlike the prefix and number it is never padded.
                sBackStr3 = SubStr(sBackStr1, At("/", sBackStr1) + 1u);
                if (Len(sBackStr3) != 4)
                {
                    OZT("Chyba", "Kód banky má nesprávnu dĺžku - " + sBackStr3 + " (" + Str(Len(sBackStr3)) + ")");
                    return "";
                }
                // The account number is the text between the prefix and the "/", at most ten
                // characters, left-padded with zeros: "123456789" becomes "0123456789".
                sBackStr1 = SubStr(sBackStr1, 1, At("/", sBackStr1) - 1u);
                if (Len(sBackStr1) > 10)
                {
                    OZT("Chyba", "Číslo účtu má nesprávnu dĺžku - " + sBackStr1 + " (" + Str(Len(sBackStr1)) + ")");
                    return "";
                }
                sBackStr1 = Replicate("0", (uint)(10 - (int)Len(sBackStr1))) + sBackStr1;
            }
            else
            {
                // A bank code is required, so input without "/" is rejected.
                OZT("Chyba", "Číslo účtu neobsahuje kód banky - " + sBackStr1);
                return "";
            }
            if (Len(sBackStr1) != 10)
            {
                OZT("Chyba", "Číslo účtu má nesprávnu dĺžku - " + sBackStr1 + " (" + Str(Len(sBackStr1)) + ")");
                return "";
            }

            // kod banky + predcislie + cislo uctu + kod krajiny SK s nulami (282000)
            sResult = sBackStr3 + sKtoStr + sBackStr1 + "282000";

            // sResult is now bank + prefix + number followed by S and K as the digits 28 and 20
            // and two zero check-digit placeholders, 26 digits in all, e.g. "0200" + "000019" +
            // "0123456789" + "282000". sKrajina does not enter this checksum input; it is used
            // only when the final string is built.
            szMod97 = "";
            sTransitnyUcet = "";
            // Walks the 26 characters one at a time, 1-based, collecting new digits in szMod97 and
            // carrying the running remainder in sTransitnyUcet.
            for (uint kp = 1; kp <= Len(sResult); kp++)
            {
                // Modulo 97 sa pocita postupne po 9 cifrach, cele cislo je na jeden vypocet prilis dlhe.
                szMod97 = szMod97 + SubStr(sResult, kp, 1);
                // A chunk is reduced once the carried remainder plus the new digits reach nine
                // characters, or at the last digit. For 26 digits this gives chunks of 9 new
                // digits, then 2+7, 2+7 and finally 2+3 at kp 26. Carrying the remainder works
                // because (a·10^k + b) mod 97 equals ((a mod 97)·10^k + b) mod 97, and nine digits
                // stay well inside the exact integer range of a double.
                if (Len(sTransitnyUcet + szMod97) == 9 || kp == Len(sResult))
                {
                    sTransitnyUcet = AllTrim(Str(Val(sTransitnyUcet + szMod97) % 97));
                    // The remainder is kept at two characters, for example 5 becomes "05", so
                    // every later chunk takes exactly seven new digits; the leading zero does not
                    // change the value.
                    if (Len(sTransitnyUcet) == 1)
                    {
                        sTransitnyUcet = "0" + sTransitnyUcet;
                    }
                    szMod97 = "";
                }
            }
            // The check number is 98 minus the remainder. A remainder from 0 to 96 gives 2 to 98;
            // for example, a remainder of 91 gives 7.
            iStart = (int)(98 - Val(sTransitnyUcet));
            // Any check value wider than two characters is reported and the function returns an
            // empty string.
            if (Len(AllTrim(Str(iStart))) > 2)
            {
                OZT("Chyba", "Kontrolná číslica má nesprávnu dĺžku - " + AllTrim(Str(iStart)) + " (" + Str(Len(AllTrim(Str(iStart)))) + ")");
                return "";
            }

            // The IBAN is the country code, then the check number padded to two digits (7 becomes
            // "07"), then bank, prefix and number. With a two-letter country code this gives 2 + 2
            // + 20 = 24 characters.
            sResult = sKrajina + Replicate("0", (uint)(2 - (int)Len(AllTrim(Str(iStart))))) + AllTrim(Str(iStart)) + sBackStr3 + sKtoStr + sBackStr1;

            sIban = sResult;
            // With G_MONITOR set, the input, the country code and each padded part are shown
            // through OZT; sResult and sIban hold the same text at this point.
            if (G_MONITOR)
            {
                OZT("", sUcet + "\n" + sKrajina + "\n" + sBackStr3 + "\n" + sKtoStr + "\n" + sBackStr1 + "\n" + sResult + "\n" + sIban);
            }

            // G_IbanGen changes only on success; every error path returns before this line and
            // leaves the previous value in place.
            G_IbanGen = sIban;
            return sIban;
        }

        /// <summary>
        /// Assigns a value to a variable.
        /// </summary>
        /// <remarks>
        /// The variable name is case insensitive.
        /// First parameter is the variablename, second is the value to assign.
        /// </remarks>
        [ClipperCallingConvention(new string[] { "vparam", "pValue" })]
        public static __Usual MyMassign(params __Usual[] x)
        {
            // Arguments arrive in a params array under the Clipper calling convention, so a
            // missing name or value defaults to NIL instead of failing on the index.
            int pCount = x != null ? x.Length : 0;
            __Usual pName = pCount >= 1 ? x[0] : __Usual._NIL;
            __Usual pValue = pCount >= 2 ? x[1] : __Usual._NIL;
            uint spoc, usp, loc;

            // This test searches pName itself, not an upper-cased copy, so "A_PUB[" must be in
            // capitals. The index is then read from position 7, so the name is expected to start
            // with "A_PUB[".
            spoc = At("A_PUB[", (string)pName);
            if (spoc != 0)
            {
                usp = At("]", (string)pName);
                // For "A_PUB[12]", "]" is at 9, so the length is 9 - 7 = 2, SubStr gives "12" and
                // loc is 12.
                loc = (uint)Val(SubStr(pName, 7, usp - 6u - 1u));
                // The 1-based index in the name becomes a 0-based array index, so A_PUB[12] writes
                // element 11.
                A_PUB[(int)loc - 1] = pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_IBAN_CISBANUCET"))
            {
                // From here on each branch compares the upper-cased name for exact equality, so
                // "g_iban_cisbanucet" also matches. Each branch casts the value to its global's
                // type: string, __Float, __Date or int.
                G_IBAN_CISBANUCET = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_BIC_CISBANUCET"))
            {
                G_BIC_CISBANUCET = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_KONSYM_CISBANUCET"))
            {
                G_KONSYM_CISBANUCET = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_VARSYM"))
            {
                G_VARSYM = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_SUMA_PAY"))
            {
                G_SUMA_PAY = (__Float)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_POMOCNA1"))
            {
                G_POMOCNA1 = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_POMOCNA2"))
            {
                G_POMOCNA2 = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_DATUMOD"))
            {
                G_DATUMOD = (__Date)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_IBANGEN"))
            {
                G_IbanGen = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_CISLO_KONANIA"))
            {
                G_CISLO_KONANIA = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_CISLO_ROZHODNUTIA"))
            {
                G_CISLO_ROZHODNUTIA = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "A_ROK"))
            {
                A_ROK = (string)pValue;
                // For A_ROK only, the name and the new value are also written through OZT.
                UtilityFunctions.Functions.OZT("MyMassign", pName + "/" + A_ROK);
            }
            else if (__StringEquals(Upper((string)pName), "G_POCETSPL"))
            {
                G_PocetSpl = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_TMST"))
            {
                G_TMST = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_POPIS"))
            {
                G_POPIS = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_RC"))
            {
                G_RC = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_SELECTROZNE"))   // SELECT KOD NA ROZNE
            {
                G_SelectRozne = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_RODCIS1"))	// RODNE CISLO BEZ DYCHVOY CARY
            {
                G_RODCIS1 = (int)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_RODCIS"))	// RODNE CISLO BEZ DYCHVOY CARY
            {
                G_RODCIS = (int)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_TALMELOR_SUMA"))
            {
                G_TALMELOR_SUMA = (__Float)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "G_TALMELOR_CISDOKL"))
            {
                // G_TALMELOR_CISDOKL takes the __Usual as it is, with no cast.
                G_TALMELOR_CISDOKL = pValue;
            }
            else if (__StringEquals(Upper((string)pName), "CLIP_DIALOG1"))
            {
                CLIP_DIALOG1 = (string)pValue;
            }
            else if (__StringEquals(Upper((string)pName), "CLIP_DIALOG2"))
            {
                CLIP_DIALOG2 = (string)pValue;
            }
            else if (At("PUB", Upper((string)pName)) != 0)
            {
                // Numbers are tried from 60 down, because a name containing "PUB12" also contains
                // "PUB1". Counting down, 12 is found before 1. Any text may surround the match, so
                // "XPUB12Y" also selects slot 12.
                for (spoc = 60; spoc >= 1; spoc--)
                {
                    if (At("PUB" + AllTrim(Str(spoc)), Upper((string)pName)) != 0)
                    {
                        // Each number maps to its field of the same number, except 11 to 13, 41
                        // and 43, which go to the descriptively named fields.
                        switch (spoc)
                        {
                            case 60:
                                PublicVariable60 = pValue;
                                break;
                            case 59:
                                PublicVariable59 = pValue;
                                break;
                            case 58:
                                PublicVariable58 = pValue;
                                break;
                            case 57:
                                PublicVariable57 = pValue;
                                break;
                            case 56:
                                PublicVariable56 = pValue;
                                break;
                            case 55:
                                PublicVariable55 = pValue;
                                break;
                            case 54:
                                PublicVariable54 = pValue;
                                break;
                            case 53:
                                PublicVariable53 = pValue;
                                break;
                            case 52:
                                PublicVariable52 = pValue;
                                break;
                            case 51:
                                PublicVariable51 = pValue;
                                break;
                            case 50:
                                PublicVariable50 = pValue;
                                break;
                            case 49:
                                PublicVariable49 = pValue;
                                break;
                            case 48:
                                PublicVariable48 = pValue;
                                break;
                            case 47:
                                PublicVariable47 = pValue;
                                break;
                            case 46:
                                PublicVariable46 = pValue;
                                break;
                            case 45:
                                PublicVariable45 = pValue;
                                break;
                            case 44:
                                PublicVariable44 = pValue;
                                break;
                            case 43:
                                PubTextSecond = pValue;
                                break;
                            case 42:
                                PublicVariable42 = pValue;
                                break;
                            case 41:
                                FirstTestValue = pValue;
                                break;
                            case 40:
                                PublicVariable40 = pValue;
                                break;
                            case 39:
                                PublicVariable39 = pValue;
                                break;
                            case 38:
                                PublicVariable38 = pValue;
                                break;
                            case 37:
                                PublicVariable37 = pValue;
                                break;
                            case 36:
                                PublicVariable36 = pValue;
                                break;
                            case 35:
                                PublicVariable35 = pValue;
                                break;
                            case 34:
                                PublicVariable34 = pValue;
                                break;
                            case 33:
                                PublicVariable33 = pValue;
                                break;
                            case 32:
                                PublicVariable32 = pValue;
                                break;
                            case 31:
                                PublicVariable31 = pValue;
                                break;
                            case 30:
                                PublicVariable30 = pValue;
                                break;
                            case 29:
                                PublicVariable29 = pValue;
                                break;
                            case 28:
                                PublicVariable28 = pValue;
                                break;
                            case 27:
                                PublicVariable27 = pValue;
                                break;
                            case 26:
                                PublicVariable26 = pValue;
                                break;
                            case 25:
                                PublicVariable25 = pValue;
                                break;
                            case 24:
                                PublicVariable24 = pValue;
                                break;
                            case 23:
                                PublicVariable23 = pValue;
                                break;
                            case 22:
                                PublicVariable22 = pValue;
                                break;
                            case 21:
                                PublicVariable21 = pValue;
                                break;
                            case 20:
                                PublicVariable20 = pValue;
                                break;
                            case 19:
                                PublicVariable19 = pValue;
                                break;
                            case 18:
                                PublicVariable18 = pValue;
                                break;
                            case 17:
                                PublicVariable17 = pValue;
                                break;
                            case 16:
                                PublicVariable16 = pValue;
                                break;
                            case 15:
                                PublicVariable15 = pValue;
                                break;
                            case 14:
                                PublicVariable14 = pValue;
                                break;
                            case 13:
                                ApartmentValue = pValue;
                                break;
                            case 12:
                                BuildingValue = pValue;
                                break;
                            case 11:
                                LandValue = pValue;
                                break;
                            case 10:
                                PublicVariable10 = pValue;
                                break;
                            case 9:
                                PublicVariable9 = pValue;
                                break;
                            case 8:
                                PublicVariable8 = pValue;
                                break;
                            case 7:
                                PublicVariable7 = pValue;
                                break;
                            case 6:
                                PublicVariable6 = pValue;
                                break;
                            case 5:
                                PublicVariable5 = pValue;
                                break;
                            case 4:
                                PublicVariable4 = pValue;
                                break;
                            case 3:
                                PublicVariable3 = pValue;
                                break;
                            case 2:
                                PublicVariable2 = pValue;
                                break;
                            case 1:
                                PublicVariable1 = pValue;
                                break;
                        }
                        // Leaves the for loop as soon as one slot is set, so spoc keeps the
                        // matched number, which is at least 1.
                        break;
                    }
                }
                // spoc reaches 0 only when the loop runs out without a match; the uint does not
                // wrap, because the loop condition fails at 0 before any further decrement. A name
                // such as "PUBX" is then only reported and nothing is assigned.
                if (spoc < 1)
                {
                    UtilityFunctions.Functions.OZT("MyAssign-PUB", pName);
                }
            }
            else if (__StringEquals(Upper((string)pName), "G_VYMERC"))
            {
                // This exact-name test comes after the PUB branch; G_VYMERC contains no "PUB", so
                // it still reaches this branch.
                G_VYMERC = (string)pValue;
            }
            else if (At("G_S", Upper((string)pName)) != 0)
            {
                // Names that contain "G_S" but match none of the exact names above arrive here.
                // G_SUMA_PAY and G_SELECTROZNE are caught earlier, so they never reach this
                // branch. This branch only reports through OZT and leaves every variable
                // unchanged.
                spoc = At("G_S", Upper((string)pName));
                if (spoc != 0)
                {
                    UtilityFunctions.Functions.OZT("G_S&spoc := pValue", "XSharp_problem");
                }
            }
            else
            {
                // Any other name is reported through OZT and then passed to MAssign, which assigns
                // the value by name to a runtime memory variable.
                UtilityFunctions.Functions.OZT("MyMassign skontrolovať či je premenná naplnená!!!", pName);
                MAssign((string)pName, pValue);
            }

            // The result is always NIL, so callers cannot tell from it which branch ran or whether
            // anything was assigned.
            return __Usual._NIL;
        }
    }
}
