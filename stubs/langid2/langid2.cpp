// Stand-in for the vendor's native langid2.dll: exports the eight functions that
// LangID2Interop.cs imports and hands the work to ICU. Strings are UTF-16 (char16_t).
#include <unicode/uloc.h>
#include <cstdlib>
#include <cstring>
#include <string>

namespace {

const int INPUT_TYPE_ISO_639_ISO_3166 = 5;

struct LanguageID {
	char language[ULOC_LANG_CAPACITY];
	char country[ULOC_COUNTRY_CAPACITY];
};

// Copies a UTF-16 string into a newly allocated one that LANGID2_freeWideString frees.
char16_t* newWideString(const UChar* s, int32_t length)
{
	char16_t* result = static_cast<char16_t*>(std::malloc((length + 1) * sizeof(char16_t)));
	std::memcpy(result, s, length * sizeof(char16_t));
	result[length] = 0;
	return result;
}

char16_t* newWideString(const std::string& s)
{
	std::u16string wide(s.begin(), s.end());
	return newWideString(wide.data(), static_cast<int32_t>(wide.size()));
}

// Takes "ll-CC" (or "ll_CC"); gives null for a badly formed code or an unknown part.
LanguageID* parse(const char* code)
{
	UErrorCode status = U_ZERO_ERROR;
	LanguageID* id = new LanguageID();
	int32_t nLanguage = uloc_getLanguage(code, id->language, ULOC_LANG_CAPACITY, &status);
	int32_t nCountry = uloc_getCountry(code, id->country, ULOC_COUNTRY_CAPACITY, &status);
	if (status != U_ZERO_ERROR || nLanguage == 0 || nCountry == 0
		|| std::strlen(code) != static_cast<size_t>(nLanguage + 1 + nCountry)
		|| uloc_getISO3Language(code)[0] == 0 || uloc_getISO3Country(code)[0] == 0) {
		delete id;
		return nullptr;
	}
	return id;
}

// "de-DE" for the full ID; ICU's own functions want "de_DE".
std::string localeID(const LanguageID* id, const char* separator)
{
	return std::string(id->language) + separator + id->country;
}

// The English name that an ICU display function (language or country) gives for the ID.
char16_t* englishName(const LanguageID* id, int32_t (*getDisplayName)(const char*, const char*, UChar*, int32_t, UErrorCode*))
{
	if (id == nullptr)
		return nullptr;
	UChar name[ULOC_FULLNAME_CAPACITY];
	UErrorCode status = U_ZERO_ERROR;
	int32_t length = getDisplayName(localeID(id, "_").c_str(), "en", name, ULOC_FULLNAME_CAPACITY, &status);
	return U_FAILURE(status) ? nullptr : newWideString(name, length);
}

}

extern "C" {

LanguageID* LANGID2_createLanguageID(const char16_t* sLanguageID, int nInputType)
{
	if (sLanguageID == nullptr || nInputType != INPUT_TYPE_ISO_639_ISO_3166)
		return nullptr;
	std::string code;
	for (const char16_t* p = sLanguageID; *p != 0; ++p) {
		if (*p > 0x7F)
			return nullptr;
		code += static_cast<char>(*p);
	}
	return parse(code.c_str());
}

void LANGID2_freeLanguageID(LanguageID* instance)
{
	delete instance;
}

char16_t* LANGID2_getLanguageName(LanguageID* instance)
{
	return englishName(instance, uloc_getDisplayLanguage);
}

char16_t* LANGID2_getCountryName(LanguageID* instance)
{
	return englishName(instance, uloc_getDisplayCountry);
}

int LANGID2_getLCID(LanguageID* instance)
{
	return instance == nullptr ? 0 : static_cast<int>(uloc_getLCID(localeID(instance, "_").c_str()));
}

char16_t* LANGID2_getFullID(LanguageID* instance)
{
	return instance == nullptr ? nullptr : newWideString(localeID(instance, "-"));
}

char16_t* LANGID2_getSystemLanguageID()
{
	LanguageID system;
	UErrorCode status = U_ZERO_ERROR;
	const char* locale = uloc_getDefault();
	uloc_getLanguage(locale, system.language, ULOC_LANG_CAPACITY, &status);
	uloc_getCountry(locale, system.country, ULOC_COUNTRY_CAPACITY, &status);
	return U_FAILURE(status) ? nullptr : newWideString(localeID(&system, "-"));
}

void LANGID2_freeWideString(char16_t* pString)
{
	std::free(pString);
}

}
