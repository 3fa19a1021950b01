#!/usr/bin/env bash
# Stand-in for the shops' Oracle servers: starts PostgreSQL, makes the role "shop" (password "shop") and the shop
# databases shop1 and shop2 from src/OrdersManager/DatabaseConnection/ShopSchema.sql (company ids 1 and 2), and, when
# the program has no shops file yet, writes one naming both on localhost. Safe to run again; run as root.
set -euo pipefail
cd "$(dirname "$0")/../.."

version=$(ls /usr/lib/postgresql | sort -n | tail -n 1)
cluster() { pg_lsclusters -h | awk -v v="$version" '$1 == v && $2 == "main" { print $'"$1"' }'; }
[[ -n $(cluster 1) ]] || pg_createcluster "$version" main
[[ $(cluster 4) == online ]] || pg_ctlcluster "$version" main start
port=$(cluster 3)
until pg_isready -q -h localhost -p "$port"; do sleep 1; done

admin() { (cd / && runuser -u postgres -- psql -p "$port" -v ON_ERROR_STOP=1 -qtA -c "$1"); }
[[ $(admin "SELECT 1 FROM pg_roles WHERE rolname = 'shop'") == 1 ]] || admin "CREATE ROLE shop LOGIN CREATEDB PASSWORD 'shop'"
for n in 1 2; do
    if [[ $(admin "SELECT 1 FROM pg_database WHERE datname = 'shop$n'") != 1 ]]; then
        admin "CREATE DATABASE shop$n OWNER shop"
        PGPASSWORD=shop psql -h localhost -p "$port" -U shop -d "shop$n" -v ON_ERROR_STOP=1 -q \
            -f src/OrdersManager/DatabaseConnection/ShopSchema.sql -c "INSERT INTO company (id) VALUES ($n)"
    fi
done

# The shops file's place is read through the program's own string table, as DatabaseConnectionInfo reads it.
tmp=$(mktemp -d)
cat > "$tmp/ShopsFile.cs" <<'CS'
class ShopsFile
{
    static void Main()
    {
        System.Console.Write(System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
            App.Localization.StringTable.StringAt18(), App.Localization.StringTable.StringAt127()));
    }
}
CS
mcs -nologo -out:"$tmp/ShopsFile.exe" src/App/Localization/StringTable.cs src/App/Localization/StringTable.Data.cs "$tmp/ShopsFile.cs"
file=$(mono "$tmp/ShopsFile.exe")
rm -rf "$tmp"
if [[ ! -e $file ]]; then
    mkdir -p "$(dirname "$file")"
    printf 'shop%s|localhost|%s|shop%s|shop|shop\n' 1 "$port" 1 2 "$port" 2 > "$file"
fi
echo "shops' databases shop1, shop2 on localhost:$port; shops file $file"
