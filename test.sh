#!/usr/bin/env bash
# 測試: 以 run.sh 啟動網站, 用 curl 登入、開頁面、下載
cd "$(dirname "$0")"
url=http://127.0.0.1:8080 t=$(mktemp -d) pass=0 fail=0
./run.sh > $t/log 2>&1 &
trap "kill $!; rm -rf $t src/ePRO2/t.aspx" EXIT
for i in {1..120}; do curl -sf -o /dev/null $url/Login.aspx && break; sleep 2; done
ok() { if eval "$2"; then ((pass++)); else ((fail++)); echo "FAIL: $1"; fi; }
field() { sed -n "s/.*id=\"$1\" value=\"\([^\"]*\).*/\1/p" <<<"$page"; }
# 先 GET 取 __VIEWSTATE / __EVENTVALIDATION, 再 POST
post() { local u=$url/$1; shift; page=$(curl -s -b $t/c -c $t/c "$u")
    curl -s -b $t/c -c $t/c --data-urlencode __VIEWSTATE="$(field __VIEWSTATE)" --data-urlencode __EVENTVALIDATION="$(field __EVENTVALIDATION)" "$@" "$u"; }
login() { rm -f $t/c; post Login.aspx -d txtUserId=$1 -d btnLogin=1 -o /dev/null; }
get() { curl -s -b $t/c -o $t/p -w '%{http_code} %{redirect_url}' "$url/MainPage.aspx?Sel=$1"; }

# 1. 開頁面: 檢查選單權限
ok "未登入轉走" '[[ "$(get Sample2XLS)" = 302* ]]'
login demo
ok "無權限的選單轉回 Sample2XLS" '[ "$(get Other)" = "302 $url/MainPage.aspx?Sel=Sample2XLS" ]'
ok "顯示下載按鈕" '[ "$(get Sample2XLS)" = "200 " ] && grep -q "id=\"ASPxButton1\"" $t/p'
login nobody
ok "未列入的使用者轉走" '[[ "$(get Sample2XLS)" = 302* ]]'

# 2. 下載 Rpt.xlsx
login demo
post "MainPage.aspx?Sel=Sample2XLS" -d ASPxButton1=1 -D $t/h -o $t/x
ok "附件 Rpt.xlsx" 'grep -q "^Content-Disposition: attachment;filename=Rpt.xlsx" $t/h'
mapfile -t sst < <(unzip -p $t/x xl/sharedStrings.xml | grep -o '<t[^>]*>[^<]*' | sed 's/.*>//')
s=$(unzip -p $t/x xl/worksheets/sheet2.xml)
rows() { for r in {4..13}; do n=$(sed -n "s/.*<c r=\"A$r\" t=\"s\"><v>\([0-9]*\).*/\1/p" <<<"$s")
    [ -n "$n" ] && [ "${sst[n]}" = "ABC($((r - 1)))" ] && grep -q "\"D$r\"><v>100</v></c><c r=\"G$r\"><v>200<" <<<"$s" || return 1; done; }
ok "第二個工作表第 4 到 13 列" rows

# 3. FindControl
echo '<%@ Page %>
<asp:Panel runat="server"><asp:Panel ID="x" runat="server"/></asp:Panel><%=Sample2XLS.FindControl<Panel>(this,"x")!=null%>' > src/ePRO2/t.aspx
ok "FindControl 找到" '[[ "$(curl -s $url/t.aspx)" = *True ]]'

echo "$pass passed, $fail failed"
[ $fail = 0 ]
